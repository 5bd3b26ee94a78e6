// The host's part: the level as its scene would hold it in Unity, with the values set in the editor.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level into a freshly cleared scene; the readonly fields keep what Host reads for its
/// status line.
/// </summary>
public class Level
{
    public readonly Follow follow;
    public readonly GameObject nene, jacinta, camara, efecto, rayo, cartel, arana, puente, menuPausa;
    public readonly Mana mana;
    public readonly Vida vida;

    public Level()
    {
        // Runs before any GameObject is made, since NewScene marks every object already in the
        // scene destroyed and resets resources, time, input and random numbers.
        Engine.NewScene();
        // Mov.lanitas is static, so without this reset its count would carry over from an earlier
        // level.
        Mov.lanitas = 0;
        var assets = new GameObject("GameAssets");
        assets.AddComponent<GameAssets>().audioArray = Enum.GetValues<SoundManager.Sound>()
            .Select(s => new GameAssets.SoundAudioClip { sound = s, audioClip = new AudioClip { name = s.ToString() } }).ToArray();
        Resources.Add("GameAssets", assets);

        // Centre y -0.5 and height 1 put the ground's top at y 0, and width 21 about x 5.5 spans x
        // -5 to 16, past Final at x 14.
        Box("Suelo", new Vector3(5.5f, -0.5f, 0), new Vector3(21, 1, 4)).tag = "Ground";
        var texto = new GameObject("TextoLanitas").AddComponent<TMP_Text>();
        // The camera is made before the players because Jugador hands the camara field to each
        // Mov.
        camara = Item("Main Camera", new Vector3(0, -0.13f, -0.25f));
        camara.tag = "MainCamera";
        camara.AddComponent<Camera>();

        // Centre y 0.15 with the player box's height 0.3 puts NENE's bottom at y 0, on the
        // ground's top.
        nene = Jugador("NENE", new Vector3(0, 0.15f, 0), texto);
        mana = nene.AddComponent<Mana>();
        mana.visualMana = new GameObject("BarraMana").AddComponent<Slider>();
        mana.mana = 100;
        mana.costoMana = 20;
        // A trigger child 0.8 ahead of NENE on its local z, so it moves with the player; it starts
        // inactive and goes into Mana's non-public rayo field.
        rayo = Box("Rayo", new Vector3(0, 0, 0.8f), new Vector3(1.4f, 0.2f, 1.4f), nene, true);
        rayo.tag = "Rayo";
        rayo.SetActive(false);
        Set(mana, "rayo", rayo);

        jacinta = Jugador("Jacinta", new Vector3(0, 0.15f, -0.5f), texto);
        var tejer = jacinta.AddComponent<Tejer>();
        tejer.tiempoTejer = 2;
        tejer.radio = 0.5f;
        // 1 << 8 is 256, the mask for layer 8, which the Tela box gets below.
        tejer.abuelaLayer = 1 << 8;
        tejer.centro = Item("Centro", Vector3.zero, jacinta).transform;
        tejer.line = Item("Linea", new Vector3(0, 0.2f, 0), jacinta).transform;
        tejer.line.gameObject.SetActive(false);
        cartel = Item("Cartel", new Vector3(0, 0.3f, 0), jacinta);
        cartel.AddComponent<facingCam>().look = camara.transform;
        cartel.SetActive(false);
        Set(tejer, "sig", cartel);

        efecto = new GameObject("Efecto");
        efecto.SetActive(false);
        follow = camara.AddComponent<Follow>();
        follow.abuela = jacinta;
        follow.nino = nene;
        follow.efect = efecto;

        // The Gestor object carries Cambio, Vida and Pausa together, and the spider gets it as
        // PlayerVid.
        var gestor = new GameObject("Gestor");
        var cambio = gestor.AddComponent<Cambio>();
        cambio.NENE = nene.GetComponent<Mov>();
        cambio.abuela = jacinta.GetComponent<Mov>();
        cambio.camaraFollow = follow;
        menuPausa = new GameObject("MenuPausa");
        menuPausa.SetActive(false);
        vida = gestor.AddComponent<Vida>();
        vida.camara = follow;
        vida.cambio = cambio;
        vida.VidaVisual = new GameObject("BarraVida").AddComponent<Slider>();
        vida.menupausa = menuPausa;
        Set(gestor.AddComponent<Pausa>(), "menuPausa", menuPausa);
        new GameObject("Menu").AddComponent<cambioescena>();

        // Two lanitas sit on NENE's row at x 1 and 1.5 (z 0), and one sits on Jacinta's row at x
        // -1 (z -0.5).
        foreach (var x in new[] { 1, 1.5f })
            Lanita(new Vector3(x, 0.15f, 0));
        Lanita(new Vector3(-1, 0.15f, -0.5f));
        Box("Arbusto", new Vector3(2.5f, 0, 0.05f), new Vector3(1, 1, 0.5f), null, true);

        puente = Box("Puente", new Vector3(1.6f, 0.5f, -0.5f), new Vector3(0.2f, 1, 0.6f));
        puente.AddComponent<SubirTela>();
        puente.SetActive(false);
        var tela = Box("Tela", new Vector3(0.9f, 0.2f, -0.5f), new Vector3(0.4f, 0.4f, 0.1f), null, true);
        tela.tag = "Tela";
        tela.layer = 8;
        tela.AddComponent<ActiveTela>().tela = puente;

        // With gravity off and a trigger collider, the stub physics neither drops the spider nor
        // pushes it out of the ground, so it stays at y 0.15.
        arana = Box("Araña", new Vector3(10, 0.15f, 0), new Vector3(0.3f, 0.2f, 0.3f), null, true);
        arana.AddComponent<Rigidbody>().useGravity = false;
        arana.AddComponent<Animator>();
        var enemigo = arana.AddComponent<Ohmyenemy>();
        enemigo.Player = new[] { nene, jacinta };
        enemigo.PlayerVid = gestor;
        // This Lanita at the origin is a live scene object as well as the Lanita resource and the
        // spider's Drop model.
        var modelo = Lanita(Vector3.zero);
        Resources.Add("Lanita", modelo);
        arana.AddComponent<Drop>().Model = modelo;

        Box("Final", new Vector3(14, 0.2f, 0), new Vector3(0.2f, 0.4f, 4), null, true).AddComponent<final>().nombreScena = "Nivel2";
    }

    GameObject Jugador(string nombre, Vector3 posicion, TMP_Text texto)
    {
        var jugador = Box(nombre, posicion, new Vector3(0.2f, 0.3f, 0.2f));
        jugador.tag = "Player";
        jugador.AddComponent<Rigidbody>();
        var mov = jugador.AddComponent<Mov>();
        mov.anims = jugador.AddComponent<Animator>();
        mov.TXTlana = texto;
        mov.Camara = camara;
        mov.speed = 1;
        mov.canMove = true;
        // rayPoint sits 0.13 below the centre, which is 0.02 above the bottom of the 0.3-high box.
        mov.rayPoint = Item("PuntoRayo", new Vector3(0, -0.13f, 0), jugador).transform;
        mov.raycast = 0.05f;
        // JumpTimer is non-public on Mov, so it is set by reflection, as a value saved in the
        // editor would be.
        Set(mov, "JumpTimer", 0.3f);
        return jugador;
    }

    static GameObject Lanita(Vector3 posicion)
    {
        var lanita = Box("Lanita", posicion, new Vector3(0.1f, 0.1f, 0.1f), null, true);
        lanita.tag = "Lanita";
        return lanita;
    }

    /// <summary>
    /// With padre null the item is a root object and posicion is its world position; otherwise
    /// posicion is taken relative to padre.
    /// </summary>
    static GameObject Item(string nombre, Vector3 posicion, GameObject padre = null)
    {
        var item = new GameObject(nombre);
        item.transform.parent = padre?.transform;
        item.transform.localPosition = posicion;
        return item;
    }

    static GameObject Box(string nombre, Vector3 posicion, Vector3 tamano, GameObject padre = null, bool trigger = false)
    {
        var box = Item(nombre, posicion, padre);
        var collider = box.AddComponent<Collider>();
        collider.size = tamano;
        collider.isTrigger = trigger;
        return box;
    }

    // As Unity's loader fills a private [SerializeField] field.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
