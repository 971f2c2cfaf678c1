/*
 * Combinable flags; None is bit 0x1 rather than zero, so All (0xE) excludes it.
 */
using System;

namespace MIMENIX.Tools.ExportToDatabase.Converter.MultiCheckToTrackIt
{
    [Flags]
    public enum eReadReferenceType
    {
        None = 0x1,
        Ref = 0x2,
        RefP1 = 0x4,
        RefM1 = 0x8,
        All = Ref | RefP1 | RefM1
    }
}
