/*
 * Wraps System.Version for comparing firmware levels, with a null Version standing for an unknown
 * version. The abstract base holds parsing, equality, hashing and the ordering operators. The two
 * subclasses differ only in display text and in a CPU-specific check and maximum. Ordering treats
 * a null reference and an unknown version as lower than any known version.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects
{
    public abstract class FirmwareVersion
    {
        /// <summary>
        /// Null means unknown. It is left null by the parameterless constructor and by the string
        /// constructor when given null or an empty string.
        /// </summary>
        protected readonly Version Version;

        public bool Unknown { get { return Version == null; } }

        public string TextVersion { get { return ToString(); } }

        protected FirmwareVersion()
        {
            Version = null;
        }

        protected FirmwareVersion(string strVersion)
        {
            if (!string.IsNullOrEmpty(strVersion))
            {
                var versions = strVersion.Split('.');
                var rawVersions = new ushort[4];
                if (versions.Length == 4)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (versions[i] != null)
                        {
                            ushort.TryParse(versions[i], out rawVersions[i]);
                        }
                    }
                }
                Version = new Version(rawVersions[0], rawVersions[1], rawVersions[2], rawVersions[3]);
            }
        }

        protected FirmwareVersion(ushort majorVersion, ushort minorVersion)
            : this(majorVersion, minorVersion, 0, 0)
        { }

        protected FirmwareVersion(ushort majorVersion, ushort minorVersion, ushort buildVersion, ushort revisionVersion)
        {
            Version = new Version(majorVersion, minorVersion, buildVersion, revisionVersion);
        }

        public override bool Equals(object o)
        {
            var objVersion = o as FirmwareVersion;
            if (objVersion == null)
                return false;
            if (Version == null)
                return objVersion.Version == null;
            if (objVersion.Version == null)
                return false;

            return Version.Equals(objVersion.Version);
        }

        /// <summary>
        /// All unknown versions hash alike, which matches Equals treating them as equal.
        /// </summary>
        public override int GetHashCode()
        {
            if (Version == null)
                return Unknown.GetHashCode();
            return Version.GetHashCode();
        }

        /// <summary>
        /// A null operand is never greater, and a non-null object beats null. An unknown left side
        /// is never greater. A known left side beats an unknown right side because
        /// Version.CompareTo(null) is positive.
        /// </summary>
        public static bool operator >(FirmwareVersion firstVersion, FirmwareVersion secondVersion)
        {
            if (firstVersion == null)
                return false;
            if (secondVersion == null)
                return true;

            var firstValue = firstVersion.Version;
            var secondValue = secondVersion.Version;
            return firstValue != null && firstValue.CompareTo(secondValue) > 0;
        }

        /// <summary>
        /// Defined by swapping operands, so the null and unknown rules mirror those of the &gt;
        /// operator.
        /// </summary>
        public static bool operator <(FirmwareVersion firstVersion, FirmwareVersion secondVersion)
        {
            return secondVersion > firstVersion;
        }
    }

    public class ModuleFirmwareVersion : FirmwareVersion
    {
        public ModuleFirmwareVersion()
            : base()
        { }

        public ModuleFirmwareVersion(string strVersion)
            : base(strVersion)
        { }

        public ModuleFirmwareVersion(ushort majorVersion, ushort minorVersion)
            : this(majorVersion, minorVersion, 0, 0)
        { }

        public ModuleFirmwareVersion(ushort majorVersion, ushort minorVersion, ushort buildVersion, ushort revisionVersion)
            : base(majorVersion, minorVersion, buildVersion, revisionVersion)
        { }

        public override string ToString()
        {
            if (Version == null)
                return "-";

            return Version.Major.ToString();
        }
    }

    public class CpuFirmwareVersion : FirmwareVersion
    {
        public bool IsStep1
        {
            get
            {
                if (Version == null)
                    return false;

                // True for any 1.0.x.y version and false when the version is unknown.
                return Version.Major == 1 && Version.Minor == 0;
            }
        }

        public CpuFirmwareVersion()
            : base()
        { }

        public CpuFirmwareVersion(string strVersion)
            : base(strVersion)
        { }

        public CpuFirmwareVersion(ushort majorVersion, ushort minorVersion)
            : this(majorVersion, minorVersion, 0, 0)
        { }

        public CpuFirmwareVersion(ushort majorVersion, ushort minorVersion, ushort buildVersion, ushort revisionVersion)
            : base(majorVersion, minorVersion, buildVersion, revisionVersion)
        { }

        public override string ToString()
        {
            if (Version == null)
                return LocalizationResources.Unknown;

            return Version.ToString();
        }

        /// <summary>
        /// An empty list throws at values[0]. Ties keep the earlier entry, and null entries never
        /// replace a non-null maximum.
        /// </summary>
        public static CpuFirmwareVersion Max(List<CpuFirmwareVersion> values)
        {
            CpuFirmwareVersion max = values[0];

            foreach (var value in values)
            {
                if (value > max)
                    max = value;
            }
            return max;
        }
    }
}
