/*
 * Wraps calls to SwCompilerManager.BinaryCodeGen for online work with the controller: expansion
 * modules, controller state, the scan list, forcing and writing values, adding sections, closing
 * the project and setting metadata, along with helpers that prepare datalog addresses, type codes
 * and headers. Each wrapper builds a new ActionResult, sets Success from the generator's boolean
 * return, and then appends whatever GetStatusMessages reports, so each result carries the messages
 * produced by its own call. Zero-based module and section indices are shifted to one-based before
 * they reach the generator. The datalog helpers resolve every record address through the PLC
 * object context taken from the service locator, and they throw when an address cannot be logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{   
    /// <summary>
    /// CodeGeneratorHelper class
    /// </summary>
    public partial class CodeGeneratorHelper
    {
        #region methods

        /// <summary>
        /// Gets the address conversion.
        /// </summary>
        /// <param name="relations">The relations.</param>
        /// <param name="recordAddresses">The record addresses.</param>
        /// <returns>the Tuple converted</returns>
        private static List<Tuple<string, string>> GetAddressConversion(Dictionary<string, string> relations, IEnumerable<string> recordAddresses)
        {
            // Pairs each record address with its entry in relations, or with itself when relations
            // has no such key. Output order and count match recordAddresses, and duplicates are
            // kept. For example, relations {"A"->"B"} and records ["A","C"] give (A,B),(C,C).
            var result = new List<Tuple<string, string>>();
            foreach (var recordAddress in recordAddresses)
            {
                if (relations.ContainsKey(recordAddress))
                {
                    result.Add(new Tuple<string, string>(recordAddress, relations[recordAddress]));
                }
                else
                {
                    result.Add(new Tuple<string, string>(recordAddress, recordAddress));
                }
            }
            return result;
        }
        
        /// <summary>
        /// Gets the datalog objects type.
        /// </summary>
        /// <param name="recordAddresses">The record addresses.</param>
        /// <returns>The type to be logged</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CS1502:MethodMustNotExceedNumberOfLinesOfCode", Justification = "I need to include a foreach in the file, which raises this error")]
        private static byte[] GetDatalogObjectsType(IEnumerable<string> recordAddresses)
        {
            // Receives one type code per record address, in input order, so the returned array
            // lines up index by index with recordAddresses.
            List<byte> elementsType = new List<byte>();
            // The context is resolved once and reused for every lookup in the loop.
            var context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            
            foreach (var recordAddress in recordAddresses)
            {
                // byte.MaxValue marks that no rule below has set a code yet. It is checked after
                // all rules have run.
                byte ret = byte.MaxValue;
                // The checks below are separate ifs, not else-ifs, so an object that matches
                // several of them ends up with the code from the last match.
                var plcObject = context.PlcObjects.GetPlcObject(recordAddress, false, true);
                if (plcObject != null)
                {
                    // BOOL
                    var boolObject = plcObject as IWritableValue<bool>;
                    if (boolObject != null)
                    {
                        // A bool object gets its Index modulo 8, which gives 0 to 7 and stays
                        // apart from the 8 to 11 codes used elsewhere; for example, Index 13 gives
                        // 5.
                        ret = (byte)(plcObject.Index % 8);
                    }

                    // WORD
                    var wordAbstractObject = plcObject as IWordBitExtraction;
                    if (wordAbstractObject != null)
                    {
                        ret = 8;
                    }

                    // INT
                    var intAbstractType = plcObject as IWritableValue<int>;
                    if (intAbstractType != null)
                    {
                        ret = 9;
                    }

                    // REAL
                    var realAbstractType = plcObject as IWritableValue<float>;
                    if (realAbstractType != null)
                    {
                        ret = 10;
                    }

                    // Constant
                    var constantObject = plcObject as ConstantObject;
                    // Word constants give 8, double-word constants give 9 and float constants give
                    // 10. Any other constant leaves ret as earlier checks set it.
                    if (constantObject != null)
                    {
                        if (constantObject is ConstantWord)
                        {
                            ret = 8;
                        }

                        if (constantObject is ConstantDoubleWord)
                        {
                            ret = 9;
                        }

                        if (constantObject is ConstantFloat)
                        {
                            ret = 10;
                        }
                    }

                    // FB of a subroutine or a program
                    var fbObject = plcObject as IOtherFunctionBlock;
                    if (fbObject != null)
                    {
                        // An address that names an input or output of this function block aborts
                        // the whole call, so the caller gets no partial array.
                        if (fbObject.GetFunctionBlockInputs.Contains(recordAddress))
                        {
                            throw new InvalidOperationException("FB's inputs are not allowed");
                        }

                        if (fbObject.GetFunctionBlockOutputs.Contains(recordAddress))
                        {
                            throw new InvalidOperationException("FB's outputs are not allowed");
                        }

                        var fb = fbObject as UserDefineFunctionBlock;
                        if (fb != null)
                        {
                            var ufos = fb.UserFunctionObjects;
                            // The candidate address is the block address, a dot, and the displayed
                            // address without its first character; for example, block "X" and
                            // displayed "#Y" give "X.Y". SingleOrDefault throws if more than one
                            // object builds the same address.
                            var ufo = ufos.SingleOrDefault(u =>
                                        (string.Format("{0}.{1}", fb.Address, u.DisplayedAddress.Substring(1)) == recordAddress));
                            if (ufo != null)
                            {
                                // The mapping here is Bool to 8, Int to 9 and Real to 10. Any
                                // other compiled type throws. If no object matched, ret keeps its
                                // earlier value.
                                switch (ufo.CompiledType)
                                {   // 0 bool, 1 int, 2 real
                                    case UserFunctionObjectCompiledType.Bool:
                                        ret = 8;
                                        break;
                                    case UserFunctionObjectCompiledType.Int:
                                        ret = 9;
                                        break;
                                    case UserFunctionObjectCompiledType.Real:
                                        ret = 10;
                                        break;
                                    default:
                                        throw new NotImplementedException();
                                }
                            }
                        }
                        else
                        {
                            // Blocks that are not user-defined are checked only against their
                            // extension addresses. A match with no monitorable attribute leaves
                            // ret unchanged, so the sentinel check may still reject it.
                            if (fbObject.GetFunctionBlockExtensions.Contains(recordAddress))
                            {                                
                                MonitorableValueAttribute attribute = MonitorableValueHelper.GetMonitorableAttribute(plcObject, recordAddress);
                                if (attribute != null)
                                {
                                    // TIMERS and DINT give 8, TIME and REAL give 9, and BOOL
                                    // parameters are refused outright.
                                    switch (attribute.TypeClass)
                                    {
                                        case TypeClass.TIMERS:
                                        case TypeClass.DINT:
                                            ret = 8;
                                            break;
                                        case TypeClass.TIME:
                                        case TypeClass.REAL:
                                            ret = 9;
                                            break;
                                        case TypeClass.BOOL:
                                            throw new InvalidOperationException("FB's boolean parameters are not allowed");
                                        default:
                                            throw new NotImplementedException();
                                    }                                    
                                }
                            }
                        }
                    }

                    var element = plcObject as IFunctionBlock;
                    if (element != null)
                    {
                        // Matches an element whose VisibleName, upper-cased and placed after the
                        // object's address and a dot, equals recordAddress. The comparison is
                        // ordinal, so the part after the dot must already be upper case to match.
                        var fb = element.AllElements.FirstOrDefault(a => recordAddress == string.Format("{0}.{1}", plcObject.Address, a.VisibleName.ToUpperInvariant()));
                        if (fb != null)
                        {
                            if (fb is FbInputElement)
                            {
                                throw new InvalidOperationException("FB's inputs are not allowed");
                            }

                            if (fb is FbOutputElement)
                            {
                                throw new InvalidOperationException("FB's outputs are not allowed");
                            }

                            var fbParam = fb as FbParameterElementBase;
                            if (fbParam != null)
                            {
                                // Uses the same type-class mapping as the extension branch above,
                                // so both kinds of block parameter give the same codes.
                                switch (fbParam.CompiledType)
                                {
                                    case TypeClass.TIMERS:
                                    case TypeClass.DINT:
                                        ret = 8;
                                        break;
                                    case TypeClass.TIME:
                                    case TypeClass.REAL:
                                        ret = 9;
                                        break;
                                    case TypeClass.BOOL:
                                        throw new InvalidOperationException("FB's boolean parameters are not allowed");
                                    default:
                                        throw new NotImplementedException();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An address with no PLC object is not an error here; it is coded 11.
                    ret = 11;
                }

                if (ret == byte.MaxValue)
                {
                    // Reached when an object exists but no rule assigned a code. The whole method
                    // then fails and names the offending address.
                    throw new NotImplementedException(string.Format("Not possible to manage {0}", recordAddress));
                }

                elementsType.Add(ret);
            }

            return elementsType.ToArray();
        }

        /// <summary>
        /// Compute the Datalog header
        /// </summary>
        /// <param name="dataLoggingBlock">Datalogging block configuration</param>
        /// <param name="addresses">List of records addresses</param>
        /// <returns>The datalog header</returns>
        private static string ComputeDatalogHeader(DataLoggingBlock dataLoggingBlock, IEnumerable<string> addresses)
        {
            // The header is a semicolon-separated line: an optional timestamp column, then one
            // column per address in input order.
            string timestampHeader = string.Empty;
            string loggedItemsHeader = string.Empty;
            if (dataLoggingBlock.AddDateTime)
            {
                timestampHeader = "Timestamp;";
            }

            if (addresses.Any())
            {
                // Logger items header
                StringBuilder sb = new StringBuilder();
                foreach (string address in addresses)
                {
                    // displayName is always empty, so each column is the raw address.
                    string displayName = string.Empty; // at the moment no friendly name is provided
                    sb.AppendFormat("{0};", string.IsNullOrEmpty(displayName) ? address : displayName);
                }

                // Drops the trailing separator. The Any() guard ensures the builder is not empty.
                // For example, ["A","B"] with AddDateTime gives "Timestamp;A;B".
                sb.Remove(sb.Length - 1, 1);
                loggedItemsHeader = sb.ToString();
            }

            // The Truncate extension is called with 511 and string.Empty. With AddDateTime set and
            // no addresses, the result is "Timestamp;" with its trailing separator kept.
            return String.Format("{0}{1}", timestampHeader, loggedItemsHeader).Truncate(511, string.Empty);
        }
        
        /// <summary>
        /// Add Expansion Module
        /// </summary>
        /// <param name="moduleExtension">module to add</param>
        /// <param name="address">address of module</param>
        /// <returns>a ActionResult with result Success</returns>
        internal static ActionResult AddExpansionModule(ModuleExtensionObject moduleExtension, int address)
        {
            var result = new ActionResult();

            // Calcul the internalCatalogVersion
            int internalCatalogVersion = 0;
            // internalCatalogVersion stays 0 unless the module has analog channels and its catalog
            // item exists with at least one custom exception. It is cast to byte when passed to
            // the generator.
            if (moduleExtension.AnalogInputs.Any() || moduleExtension.AnalogOutputs.Any())
            {
                var catalogService = ServiceLocator.Current.GetInstance<ICatalogueService>();
                Device item = catalogService.GetCatalogueItem(moduleExtension.Reference);
                if ((item != null) && (item.CatalogException != null) && (item.CatalogException.CustomExceptions.Any()))
                {
                    bool find = false;
                    // The first analog input whose type matches an allowed, input, type exception
                    // sets the version, and the search stops there. Later inputs are not checked
                    // against it.
                    foreach (var analogInput in moduleExtension.AnalogInputs)
                    {
                        // Get the internalCatalogVersion
                        CustomException customException = item.CatalogException.CustomExceptions.FirstOrDefault(ex =>
                        {
                            return ex.IsInput && ex.IsType && ex.IsAllowed && ex.Value == analogInput.Type.Value;
                        });
                        if (customException != null)
                        {
                            internalCatalogVersion = customException.InternalCatalogVersion;
                            find = true;
                            
                            // Each analog input must have the same type
                            break;
                        }
                    }

                    // Outputs are searched only when no input matched. The first output matching a
                    // non-input allowed type exception sets the version, and if nothing matches
                    // the version stays 0.
                    if (!find)
                    {
                        foreach (var analogOutput in moduleExtension.AnalogOutputs)
                        {
                            // Get the internalCatalogVersion
                            CustomException customException = item.CatalogException.CustomExceptions.FirstOrDefault(ex =>
                            {
                                return !ex.IsInput && ex.IsType && ex.IsAllowed && ex.Value == analogOutput.Type.Value;
                            });
                            if (customException != null)
                            {
                                internalCatalogVersion = customException.InternalCatalogVersion;
                            
                                // Each analog output must have the same type
                                break;
                            }
                        }
                    }
                }
            }

            // the address in CODESYS = index + 1
            result.Success = SwCompilerManager.BinaryCodeGen.AddExpansionModule(moduleExtension.Reference, ConversionHelper.ToUint(address + 1), moduleExtension.IsOptionnal, (byte)internalCatalogVersion);
            // The status messages are collected right after the generator call, so they reflect
            // this call.
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Get Plc State
        /// </summary>
        /// <returns>a ActionResult with memory size and controler status</returns>
        internal static ActionResult GetPlcState()
        {
            var result = new ActionResult();
            // Both locals are overwritten only through the by-ref call and the conversion. When
            // the call fails, Result reports PlcNotGenerated.
            var swPlcState = SwCompilerPlcState.PLCSTATE_GENERATED;
            var plcState = PlcStates.PlcNotGenerated;
            result.Success = SwCompilerManager.BinaryCodeGen.GetPlcState(ref swPlcState);
            if (result.Success)
            {
                plcState = ConversionHelper.SwCompilerPlcStateToPlcStates(swPlcState);
            }
            
            result.Result = plcState;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Set scan list
        /// </summary>
        /// <param name="listOfIoObjectsToRead">List of Io Objects to read</param>
        /// <param name="listOfObjectsToRead">List of Objects to read</param>
        /// <returns>a ActionResult with result Success</returns>
        internal static ActionResult SetScanList(IEnumerable<string> listOfIoObjectsToRead, IEnumerable<string> listOfObjectsToRead)
        {
            var result = new ActionResult();

            // Both sequences are turned into arrays before the call, so lazy sequences are
            // enumerated here, once each.
            result.Success = SwCompilerManager.BinaryCodeGen.SetScanList(listOfIoObjectsToRead.ToArray(), listOfObjectsToRead.ToArray());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Write Object Online
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>
        /// ActionResult with Result as dictionary of object name and operation status
        /// </returns>
        internal static ActionResult WriteObjectOnline(Dictionary<string, string> objects)
        {
            // Passing null turns off progress reporting in the overload below.
            return WriteObjectOnline(objects, null);
        }

        /// <summary>
        /// Write Object Online
        /// </summary>
        /// <param name="objects">dictionnary of address and value</param>
        /// <param name="progressIar">The progress iar.</param>
        /// <returns>
        /// ActionResult with Result as dictionary of object name and operation status
        /// </returns>
        public static ActionResult WriteObjectOnline(Dictionary<string, string> objects, AsyncResultWithProgress<object> progressIar)
        {
            var result = new ActionResult();
            var writeResult = new Dictionary<string, bool>();

            // Each write advances progress by an equal share. For example, four objects give 25
            // per step and reports of 25, 50, 75 and 100. The (int) cast truncates the running
            // float. An empty dictionary makes oneStep infinite, but the loop body never runs.
            float oneStep = 100f / objects.Count;
            float stepLevel = 0;
            foreach (var objectToWrite in objects)
            {
                // Every object is written even after an earlier write fails. Dictionary keys are
                // unique, so Add cannot hit a duplicate here. Messages are collected after each
                // single write.
                writeResult.Add(objectToWrite.Key, SwCompilerManager.BinaryCodeGen.WriteObjectOnline(objectToWrite.Key, objectToWrite.Value));
                result.ExecutionMessages.AddRange(GetStatusMessages());
                if (progressIar != null)
                {
                    stepLevel += oneStep;
                    progressIar.InvokeProgressChanged(new ProgressChangeEventArgs((int)stepLevel, ProgressMode.Continuous, string.Empty, null));
                }
            }
            
            // Success is true only if every write succeeded, and it is also true for an empty
            // dictionary. The per-address outcomes are returned as the Result.
            result.Success = writeResult.All(status => status.Value);
            result.Result = writeResult;
            return result;
        }
        
        /// <summary>
        /// Add Object to scan list
        /// </summary>
        /// <param name="address">address object to add</param>
        /// <param name="isIo">Io object or not</param>
        /// <returns>a ActionResult with result Success</returns>
        internal static ActionResult AddObjectToScanList(string address, bool isIo)
        {
            var result = new ActionResult();

            // isIo is passed to the generator unchanged.
            result.Success = SwCompilerManager.BinaryCodeGen.AddObjectToScanList(address, isIo);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Force Online Io
        /// </summary>
        /// <param name="forceType">type of force</param>
        /// <param name="address">address of Io Object.</param>
        /// <returns>a ActionResult with result Success</returns>
        internal static ActionResult ForceOnlineIo(ForceIoEnum forceType, string address)
        {
            var result = new ActionResult();

            // The force kind and the IO address go to the generator unchanged, and its boolean
            // return is the whole outcome.
            result.Success = SwCompilerManager.BinaryCodeGen.ForceOnlineIO(forceType, address);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Update And Read ScanList
        /// </summary>
        /// <returns>result of read</returns>
        internal static ActionResult UpdateAndReadScanList()
        {
            // The generator fills this array by reference. It is exposed as Result only on
            // success; otherwise Result is left unset.
            var splitObjectList = new string[0];
            var result = new ActionResult();

            result.Success = SwCompilerManager.BinaryCodeGen.UpdateAndReadScanList(ref splitObjectList);
            if (result.Success)
            {
                result.Result = splitObjectList;
            }

            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Remove Expansion Module
        /// </summary>
        /// <param name="moduleReference">reference of the module to remove</param>
        /// <param name="address">address of the module.</param>
        /// <returns>a ActionResult with result Success</returns>
        internal static ActionResult RemoveExpansionModule(string moduleReference, int address)
        {
            var result = new ActionResult();

            // the address in CODESYS = index + 1
            result.Success = SwCompilerManager.BinaryCodeGen.DeleteExpansionModule(moduleReference, ConversionHelper.ToUint(address + 1));
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Add New ILadder Pou
        /// </summary>
        /// <param name="numNewSection">num of new section.</param>
        /// <param name="sectionType">Type of section</param>
        /// <param name="displayType">type in diplay</param>
        /// <param name="srNumber">subroutine or program number.</param>
        /// <returns>a ActionResult with Result Success</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "<En attente de revue de code par le BE>")]
        internal static ActionResult AddNewILadderPou(int numNewSection, SwCompilerSectionType sectionType, SwCompilerSectionDisplay displayType, int srNumber = -1)
        {
            var result = new ActionResult();

            // the address in CODESYS = index + 1
            result.Success = SwCompilerManager.BinaryCodeGen.AddNewSection(ConversionHelper.ToUint(numNewSection + 1), sectionType, displayType, 0);
            result.ExecutionMessages.AddRange(GetStatusMessages());

            // Numbering is attempted only after the section was added. USER_SL and USER_PROGRAM
            // sections get a subroutine number, USER_FN sections get a function number, and the
            // default srNumber of -1 skips numbering. The follow-up call's outcome replaces
            // Success and adds its own messages.
            if (result.Success)
            {
                if (sectionType == SwCompilerSectionType.USER_SL || sectionType == SwCompilerSectionType.USER_PROGRAM) 
                {
                    if (srNumber >= 0)
                    {     
                        // The section is again identified one-based, here as a plain int rather
                        // than through ToUint.
                        result.Success = SwCompilerManager.BinaryCodeGen.SetSubroutineNumber(numNewSection + 1, ConversionHelper.ToUint(srNumber));
                        result.ExecutionMessages.AddRange(GetStatusMessages());
                    }
                }
                else if (result.Success && sectionType == SwCompilerSectionType.USER_FN)
                {
                    if (srNumber >= 0)
                    {     
                        result.Success = SwCompilerManager.BinaryCodeGen.SetUserDefineFunctionNumber(numNewSection + 1, ConversionHelper.ToUint(srNumber));
                        result.ExecutionMessages.AddRange(GetStatusMessages());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Add New Grafcet Step Pou
        /// </summary>
        /// <param name="numNewSection">num of new section.</param>
        /// <param name="grafcetNumber">number of grafcet</param>
        /// <returns>a ActionResult with Result Success</returns>
        internal static ActionResult AddNewGrafcetStepPou(int numNewSection, ushort grafcetNumber)
        {
            // A Grafcet section is always added with the Grafcet section type and display, and
            // grafcetNumber goes in the last argument, where the ladder variant passes 0.
            var result = new ActionResult();

            // the address in CODESYS = index + 1
            result.Success = SwCompilerManager.BinaryCodeGen.AddNewSection(ConversionHelper.ToUint(numNewSection + 1), SwCompilerSectionType.USER_GRAFCET, SwCompilerSectionDisplay.SW_COMPIL_DISPLAY_GRAFCET, grafcetNumber);
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }    

        /// <summary>
        /// Close Project
        /// </summary>
        /// <returns>a ActionResult with result Success</returns>
        internal static ActionResult CloseProject()
        {
            var result = new ActionResult();

            // The generator's boolean return becomes Success, and any messages it leaves are
            // appended.
            result.Success = SwCompilerManager.BinaryCodeGen.CloseCurrentProject();
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        /// <summary>
        /// Sets the metadatas.
        /// </summary>
        /// <param name="projectMetadatas">The project metadatas.</param>
        /// <returns>
        /// true if there is no failure on generation
        /// </returns>
        private static bool SetMetadatas(byte[] projectMetadatas)
        {
            // The checksum over the metadata bytes is passed along with the byte length and a
            // leading true flag. Success is the generator's return, and no status messages are
            // collected here.
            var metaChecksum = ComputeChecksum(projectMetadatas);
            return SwCompilerManager.BinaryCodeGen.SetMetaData(true, projectMetadatas, ConversionHelper.ToUint(projectMetadatas.Length), metaChecksum);
        }
        #endregion
    }
}
