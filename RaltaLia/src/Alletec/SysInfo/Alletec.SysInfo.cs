/*
 * Two internal enums describe disk volumes: VolumeFlags is a bit set whose members can be combined
 * with OR, and VolumeTypes lists one drive kind per value.
 */
using System;
using System.Management;

namespace Alletec.SysInfo
{
    /// <summary>
    /// Each member is a single bit and they are not listed in bit order, so test a combined value
    /// with a mask, not with equality.
    /// </summary>
    [Flags()]
    internal enum VolumeFlags
    {
        Unknown                 = 0,
        CaseSensitive           = 0x00000001,
        Compressed              = 0x00008000,
        PersistentACLS          = 0x00000008,
        PreservesCase           = 0x00000002,
        ReadOnly                = 0x00080000,
        SupportsEncryption      = 0x00020000,
        SupportsFileCompression = 0x00000010,
        SupportsNamedStreams    = 0x00040000,
        SupportsObjectIDs       = 0x00010000,
        SupportsQuotas          = 0x00000020,
        SupportsReparsePoints   = 0x00000080,
        SupportsSparseFiles     = 0x00000040,
        SupportsUnicodeOnVolume = 0x00000004
    }

    /// <summary>
    /// Unlike VolumeFlags, these values are exclusive, and an unset field reads as Unknown (0).
    /// </summary>
    internal enum VolumeTypes
    {
        Unknown   = 0,
        Invalid   = 1,
        Removable = 2,
        Fixed     = 3,
        Remote    = 4,
        CDROM     = 5,
        RAMDisk   = 6
    }
}
