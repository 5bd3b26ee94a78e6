// ReSharper disable once CheckNamespace
namespace MToon
{
    /// <summary>
    /// Members are numbered 0, 1, 2 in order, so reordering them changes the value each name stands
    /// for.
    /// </summary>
    public enum RenderMode
    {
        Opaque,
        Cutout,
        Transparent,
    }

    public enum CullMode
    {
        Off,
        Front,
        Back,
    }

    public enum OutlineWidthMode
    {
        None,
        WorldCoordinates,
        ScreenCoordinates,
    }

    public enum OutlineColorMode
    {
        FixedColor,
        MixedLighting,
    }
}
