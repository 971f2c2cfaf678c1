namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// The type of a TrackIt parameter's value, stored as its number in the parameter database.
    /// </summary>
    public enum ParameterValueType
    {
        Boolean = 0,
        Text = 1,
        Integer = 2,
        Modality = 3,
        Double = 4,
        FieldSize = 5,
        String = 6,
        DateType = 7,
    }
}
