/*
 * Copies PLC objects into metadata lists and restores metadata back into live collections, with
 * the version of the project deciding which metadata calls run. The add methods keep only the
 * objects whose metadata call returns true, and that call runs as the filter is enumerated. The
 * restore methods match each metadata item to the destination object with the same Index. They try
 * the slot at that position first and fall back to a search. Function block restore works only
 * when T is exactly FunctionBlockBase.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers.Metadatas
{
    #region Using Directive

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Microsoft.Practices.Prism;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

    #endregion

    /// <summary>
    /// The class keeps no state between calls, so each method depends only on its arguments and on
    /// the project version it is given.
    /// </summary>
    internal static class BasePlcObjectHelper<T> where T : BasePlcObject
    {
        #region Add metadata to CollectionEntity

        internal static void AddBasePlcObject(List<T> dest, IEnumerable<T> source, IManagementLevelService managementLevelService, Version projectVersion)
        {
            // Only an exact match with the M218_3_51 version selects the level-1 call. Every lower
            // or higher version takes the full-object call in the else branch.
            if (projectVersion == managementLevelService.GetProjectVersion(ManagementLevel.M218_3_51))
            {
                dest.AddRange(source.Where(obj => obj.SetObjectLevel1InMetadata()));
            }
            else
            {
                dest.AddRange(source.Where(obj => obj.SetObjectInMetadata()));
            }
        }

        /// <summary>
        /// Add metadata to CollectionEntity with following the new rules of allocation (8.3)
        /// </summary>
        /// <param name="dest">CollectionEntity</param>
        /// <param name="source">Plc Objets to be added to Collection Entity</param>
        /// <param name="memoryAllocationEntity">Memory Allocation of the Application</param>
        internal static void AddBasePlcObjectFollowingAllocation(List<T> dest, IEnumerable<T> source, MemoryAllocationEntity memoryAllocationEntity, IManagementLevelService managementLevelService, Version projectVersion)
        {
            if (projectVersion == managementLevelService.GetProjectVersion(ManagementLevel.M218_3_51))
            {
                dest.AddRange(source.Where(obj => obj.SetObjectLevel1InMetadata()));
            }
            else if (projectVersion >= managementLevelService.GetProjectVersion(ManagementLevel.M262))
            {
                // For M262 and later, objects below ForcedCount write only their symbol and
                // comment, and the rest write the full object. With ForcedCount 4, indices 0 to 3
                // go through this loop and 4 upward through the next. Source is enumerated twice,
                // so dest receives the lower indices first.
                foreach (T bitVariable in source.Where(obj => obj.Index < memoryAllocationEntity.ForcedCount))
                {
                    if (bitVariable.SetSymbolAndCommentInMetadata())
                    {
                        dest.Add(bitVariable);
                    }
                }

                foreach (T bitVariable in source.Where(obj => obj.Index >= memoryAllocationEntity.ForcedCount))
                {
                    if (bitVariable.SetObjectInMetadata())
                    {
                        dest.Add(bitVariable);
                    }
                }
            }
            else
            {
                dest.AddRange(source.Where(obj => obj.SetObjectInMetadata()));
            }
        }

        /// <summary>
        /// Add metadata to CollectionEntity
        /// </summary>
        /// <param name="dest">CollectionEntity</param>
        /// <param name="source">Metadata to be added to Collection Entity</param>
        internal static void AddBasePlcObject(ObservableCollection<T> dest, List<T> source)
        {
            // Items are appended in list order with no filtering and no metadata call.
            dest.AddRange(source);
        }

        #endregion

        #region Restore metadata to CollectionEntity

        /// <summary>
        /// Applies one metadata item to the destination object with the same Index. If no such
        /// object exists, the item is ignored.
        /// </summary>
        private static void RestaureBasePlcObject(ObservableCollection<T> dest, T item, IManagementLevelService managementLevelService, Version projectVersion)
        {
            //If Variable index same than plc object.
            if (dest.Count() > item.Index && dest.ElementAt(item.Index) != null)
            {
                // The Count check keeps ElementAt in range. The Index comparison confirms that the
                // object at this position really is the one the item belongs to.
                if (dest.ElementAt(item.Index).Index == item.Index)
                {
                    if (projectVersion < managementLevelService.GetProjectVersion(ManagementLevel.M262))
                    {
                        dest[item.Index].RestoreFromMetadatas(item);
                    }
                    else
                    {
                        // For M262 and later, a non-default configuration restores the whole
                        // object, while a default one reloads only its symbol and comment.
                        if (!item.IsConfigurationByDefault())
                        {
                            dest[item.Index].RestoreFromMetadatas(item);
                        }
                        else
                        {
                            dest[item.Index].LoadSymbolAndComment(item);
                        }
                    }
                    // Returning here keeps the search below from applying the same item a second
                    // time.
                    return;
                }
            }

            // Finds the right GlobalVariable to restore
            T matchingVariable = dest.FirstOrDefault(elem => elem.Index == item.Index);

            //Restore the value only.
            if (matchingVariable != null)
            {
                if (projectVersion < managementLevelService.GetProjectVersion(ManagementLevel.M262))
                {
                    matchingVariable.RestoreFromMetadatas(item);
                }
                else
                {
                    if (!item.IsConfigurationByDefault())
                    {
                        matchingVariable.RestoreFromMetadatas(item);
                    }
                    else if (!item.AreSymbolAndCommentByDefault())
                    {
                        matchingVariable.LoadSymbolAndComment(item);
                    }
                }
            }
        }

        /// <summary>
        /// Items are applied in source order, so a later item with a duplicate Index overwrites
        /// what an earlier one restored.
        /// </summary>
        internal static void RestaureBasePlcObjects(ObservableCollection<T> dest, IEnumerable<T> source, IManagementLevelService managementLevelService, Version projectVersion)
        {
            foreach (T item in source)
            {
                RestaureBasePlcObject(dest, item, managementLevelService, projectVersion);
            }
        }

        #endregion

        #region Restore Generic FunctionBlockBase Plc Objects

        /// <summary>
        /// Common code to restore Function Blox Plc Object Base instance.
        /// </summary>
        /// <param name="dest">FunctionBlockCollection destination.</param>
        /// <param name="source">Source of metadatas.</param>
        internal static void RestoreGenericFunctionBlocks(FunctionBlockCollection dest, IEnumerable<T> source)
        {
            //This method is only used for FunctionBlockBase instances.
            if (!typeof(T).Equals(typeof(FunctionBlockBase)))
            {
                // The comparison is exact, so a T that derives from FunctionBlockBase returns here
                // without restoring anything.
                return;
            }

            // Iterate over the source
            foreach (T plcObject in source)
            {
                // Each non-null item is looked up in the dest group for its ProgramElementType and
                // matched by Index. SingleOrDefault yields null when nothing matches and throws
                // when two blocks share the Index.
                if (plcObject == null)
                {
                    continue;
                }

                // Find the matching function block
                T matchingFunctionBlock = dest[((FunctionBlockBase)((object)plcObject)).ProgramElementType].Cast<IFunctionBlock>().Where(fb => ((T)(object)fb).Index == plcObject.Index).Cast<T>().SingleOrDefault();

                //Restore the value only.
                if (matchingFunctionBlock != null)
                {
                    matchingFunctionBlock.RestoreFromMetadatas(plcObject);
                }
            }
        }

        #endregion
    }
}
