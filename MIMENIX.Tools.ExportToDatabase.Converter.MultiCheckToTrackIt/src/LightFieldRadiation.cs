namespace MIMENIX.Tools.ExportToDatabase.Converter.MultiCheckToTrackIt
{
    /// <summary>
    /// Light field and radiation field results of a measurement; a measurement that holds one is
    /// hashed by CalculateHashCode without a protocol name.
    /// </summary>
    class LightFieldRadiation
    {
    }
}
