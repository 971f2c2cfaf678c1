// Stand-in for the maker's COM type library MIMENIXDefinesTlb51, which cannot be had: the enums
// and members that the project names, with numbers of this stand-in's own.
namespace MIMENIXDefinesTlb51
{
    public enum mimenixModality
    {
        mimenixModality_Unknown = 0,
        mimenixModality_Photons = 1,
        mimenixModality_Electrons = 2,
    }

    public enum mimenixFilter
    {
        mimenixFilter_None = 0,
        mimenixFilter_Wedge = 1,
    }
}
