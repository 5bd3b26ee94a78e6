/*
 * Plain data containers that describe a toon material's settings as a tree. MToonDefinition holds
 * one section object per area: meta, rendering, color, lighting, emission, matcap, rim, outline
 * and texture UV options. The lighting section nests three further sections for mixing, influence
 * and normals. The classes hold only public fields, with no constructors or logic, so every nested
 * section stays null until code assigns it. Any reader must fill in or null-check each level
 * before using it.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace MToon
{
    public class MToonDefinition
    {
        public MetaDefinition Meta;
        public RenderingDefinition Rendering;
        public ColorDefinition Color;
        public LightingDefinition Lighting;
        public EmissionDefinition Emission;
        public MatCapDefinition MatCap;
        public RimDefinition Rim;
        public OutlineDefinition Outline;
        public TextureUvCoordsDefinition TextureOption;
    }

    /// <summary>
    /// Holds an implementation string and a version number alongside the material sections.
    /// </summary>
    public class MetaDefinition
    {
        public string Implementation;
        public int VersionNumber;
    }
    public class RenderingDefinition
    {
        public RenderMode RenderMode;
        public CullMode CullMode;
        public int RenderQueueOffsetNumber;
    }
    public class ColorDefinition
    {
        public Color LitColor;
        public Texture2D LitMultiplyTexture;
        public Color ShadeColor;
        public Texture2D ShadeMultiplyTexture;
        public float CutoutThresholdValue;
    }
    public class LightingDefinition
    {
        /// <summary>
        /// Lighting is the only section that nests further section objects instead of holding
        /// values directly.
        /// </summary>
        public LitAndShadeMixingDefinition LitAndShadeMixing;
        public LightingInfluenceDefinition LightingInfluence;
        public NormalDefinition Normal;
    }
    public class LitAndShadeMixingDefinition
    {
        public float ShadingShiftValue;
        public float ShadingToonyValue;
        public float ShadowReceiveMultiplierValue;
        public Texture2D ShadowReceiveMultiplierMultiplyTexture;
        public float LitAndShadeMixingMultiplierValue;
        public Texture2D LitAndShadeMixingMultiplierMultiplyTexture;
    }
    public class LightingInfluenceDefinition
    {
        public float LightColorAttenuationValue;
        public float GiIntensityValue;
    }
    public class EmissionDefinition
    {
        public Color EmissionColor;
        public Texture2D EmissionMultiplyTexture;
    }
    public class MatCapDefinition
    {
        public Texture2D AdditiveTexture;
    }
    public class RimDefinition
    {
        public Color RimColor;
        public Texture2D RimMultiplyTexture;
        public float RimLightingMixValue;
        public float RimFresnelPowerValue;
        public float RimLiftValue;
    }
    /// <summary>
    /// Reached through LightingDefinition.Normal, not directly from MToonDefinition.
    /// </summary>
    public class NormalDefinition
    {
        public Texture2D NormalTexture;
        public float NormalScaleValue;
    }
    public class OutlineDefinition
    {
        public OutlineWidthMode OutlineWidthMode;
        public float OutlineWidthValue;
        public Texture2D OutlineWidthMultiplyTexture;
        public float OutlineScaledMaxDistanceValue;
        public OutlineColorMode OutlineColorMode;
        public Color OutlineColor;
        public float OutlineLightingMixValue;
    }
    /// <summary>
    /// Reached through MToonDefinition.TextureOption. Groups the main texture's scale and offset
    /// with the UV animation mask and its scroll and rotation speed values.
    /// </summary>
    public class TextureUvCoordsDefinition
    {
        public Vector2 MainTextureLeftBottomOriginScale;
        public Vector2 MainTextureLeftBottomOriginOffset;
        public Texture2D UvAnimationMaskTexture;
        public float UvAnimationScrollXSpeedValue;
        public float UvAnimationScrollYSpeedValue;
        public float UvAnimationRotationSpeedValue;
    }
}
