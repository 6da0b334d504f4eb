namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The role of an assay in a well: none/unknown sample, standard, or positive control.
    /// </summary>
    public enum AssayTaskType
    {
        NoneUnknown,
        Standard,
        Pos
    }
}
