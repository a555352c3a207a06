using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// The functional level of a project and of a controller firmware.
    /// </summary>
    public enum ManagementLevel
    {
        NoManagementLevel = 0,
        Level1 = 1, Level2 = 2, Level3 = 3, Level4 = 4, Level5 = 5, Level6 = 6,
        Level7 = 7, Level8 = 8, Level9 = 9, Level10 = 10, Level11 = 11, Level12 = 12,
        Level13 = 13, Level14 = 14, Level15 = 15, Level16 = 16, Level17 = 17, Level18 = 18
    }

    public interface IManagementLevelService
    {
        void Load(ManagementLevel level);

        Version GetProjectVersion(ManagementLevel level);

        Version GetCatalogVersionFromMntLevel(ManagementLevel level);

        ManagementLevel GetManagementLevelMax();

        ManagementLevel GetManagementLevelFollowingCatalogVersion(Version catalogVersion);
    }

    /// <summary>
    /// One table: LevelN has the project version 1.N and the catalog version 1.N.0.0 (N = 1..18).
    /// </summary>
    public class ManagementLevelService : IManagementLevelService
    {
        private static readonly Dictionary<ManagementLevel, Tuple<Version, Version>> Table =
            Enumerable.Range(1, 18).ToDictionary(n => (ManagementLevel)n, n => Tuple.Create(new Version(1, n), new Version(1, n, 0, 0)));

        /// <summary>The level made active by the last <see cref="Load"/>.</summary>
        public ManagementLevel CurrentManagementLevel { get; private set; }

        public void Load(ManagementLevel level)
        {
            CurrentManagementLevel = level;
        }

        public Version GetProjectVersion(ManagementLevel level) => Entry(level).Item1;

        public Version GetCatalogVersionFromMntLevel(ManagementLevel level) => Entry(level).Item2;

        public ManagementLevel GetManagementLevelMax() => Table.Keys.Max();

        /// <returns>the highest level whose catalog version is not above catalogVersion; NoManagementLevel when there is none</returns>
        public ManagementLevel GetManagementLevelFollowingCatalogVersion(Version catalogVersion)
        {
            return Table.Where(e => catalogVersion != null && e.Value.Item2 <= catalogVersion)
                .Select(e => e.Key).DefaultIfEmpty(ManagementLevel.NoManagementLevel).Max();
        }

        private static Tuple<Version, Version> Entry(ManagementLevel level)
        {
            Tuple<Version, Version> entry;
            if (!Table.TryGetValue(level, out entry))
            {
                throw new ArgumentOutOfRangeException(nameof(level), level, "No version for this management level");
            }

            return entry;
        }
    }

    /// <summary>
    /// Features by level. Each feature is on from one level upward: modifying a function block's configuration
    /// online from Level3, TM3 module firmware versions from Level6, salted password hashes from Level10,
    /// the California rules (the controller hashes the clear password itself) from Level14.
    /// </summary>
    public static class Supports
    {
        public static bool SupportsModifConfigFbOnline(ManagementLevel level) => level >= ManagementLevel.Level3;

        public static bool SupportsTm3FwVersion(ManagementLevel level) => level >= ManagementLevel.Level6;

        public static bool SupportsSaltedPassword(this ManagementLevel level) => level >= ManagementLevel.Level10;

        public static bool SupportsCaliforniaRules(this ManagementLevel level) => level >= ManagementLevel.Level14;
    }
}
