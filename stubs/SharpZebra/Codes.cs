// Stand-in for the label printer library: the EPL2 codes the console uses.
namespace Com.SharpZebra.Commands.Codes
{
    /// <summary>
    /// EPL2 rotation field.
    /// </summary>
    public enum ElementRotation
    {
        ROTATE_90_DEGREES = 1
    }

    /// <summary>
    /// EPL2 resident font numbers; font 4 is the largest that prints lower case.
    /// </summary>
    public enum StandardZebraFont
    {
        SMALL = 1,
        LARGE = 4
    }
}
