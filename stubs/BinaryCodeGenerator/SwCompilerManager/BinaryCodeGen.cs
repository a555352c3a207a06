// Stand-in for the product's native compiler wrapper (SwCompilerManager.BinaryCodeGen) and the controller (PLC) behind it:
// a plain stand-in that keeps what it is told and answers from it. It opens no port and sends nothing over a network.
// A "project" side (what the service sets) and a "controller" side (the application in the stand-in PLC, plus its memory
// values) each hold configuration entries ("Kind" or "Kind.index" -> values as text) and sections (number -> IL lines).
// PCToPLCTransfert copies project -> controller, PLCToPCTransfert / ReadControllerImage copy back, IsLocalAppEqualPlcApp
// compares. CreateNewProject / CloseCurrentProject / DisposeRessources reset the project side. Every public member first
// clears the status list (ids 42000001..42000008, level PogError), so it describes the last call only.
// Rules:
// - Lines: a caller's line index i always means the same line. InsertLine / ReplaceLine / DeleteLine get i + 1 (1-based;
//   InsertLine takes 1..count+1); DeleteLines (start..end inclusive) and IsLine* get i unchanged (0-based), as their callers
//   send it. Missing section 42000004, missing line 42000005 (args: 1-based line, section).
// - Compile: an empty or whitespace-only line is error 42000010 (args line, section; PogError); an operand written by two
//   "ST <operand>" lines (any sections, any case) is warning 42000469 once, at its second write (args operand;
//   SwMessageProgWarn). line = 1-based line, pouIndex = section. CompileProject is true without an error-level entry.
// - Known address (WriteObjectOnline / ForceOnlineIO, else 42000003): in the scan list, written before, or well-formed:
//   optional '%', 1-4 letters, a number, optional ".x" parts and ":Xn" (%MW10, %I0.1, S59). Compared without '%', any case.
// - CPU family: "TM251..." -> 49, other "TM2..." -> 48, else 0. Modules TM3A.. / TM3T.. / TM2A.. are special, others digital.
//   Compile's module callbacks skip the bus expander (address LastLocalModuleIndex + 1) and number the modules after it one lower.
// - Hardware id of a reference: the id OnGetDefaultPlc gave for the default CPU, else (h * 31 + char) & 0xFFFF over its
//   characters; module version = its internal catalog version (0 -> 0xFFFF); cartridges: lowest slot logic, next bus.
// - GetAppMemUsage: 8 bytes per configuration entry and per section, 4 per non-empty line and per label line, 2 per memory /
//   constant word, 1 per 8 bits (edges too) or steps, 4 per subroutine, 16 per timer, counter, register, drum, fast counter,
//   schedule block, HSC, PTO; online-modif buffer sizes, metadata length, display file sizes; the rest 0.
//   GetProgramLineInfo: total 10000 lines, free = total - lines held.
// - Files: UTF-8 text, '#' comment lines, then tab-separated rows (escapes \\ \t \n \r): "C key values..." configuration,
//   "S number lines..." section, "V address value" controller memory. GenerateBinaryFile writes <folder>/Application.bin, a
//   backup folder gets ControllerBackup.txt, an empty folder or path means OnGetAppDataDirectory's folder.
//   RestoreFromController / ReadControllerImage load such a file into the controller (ReadControllerImage, which needs no
//   connection, also into the project side); 42000008 when it cannot be read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CliEvents;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.CLIWrapperEvents;
using static JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerObjectsType;
using Wa = JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;

namespace JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager
{
    public class BinaryCodeGen
    {
        private const int NotConnected = 42000001, NoConnectionParameters = 42000002, UnknownAddress = 42000003, NoSection = 42000004,
            NoLine = 42000005, CannotRead = 42000008, EmptyLine = 42000010, CoilWrittenSeveralTimes = 42000469, OverwriteApplication = 42000087;
        private const ushort MaxLevel = 18, FwPatchType = 1, FwPatch = 5, FwMajor = 14, FwMinor = 0;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly Regex AddressRule = new Regex(@"^%?[A-Za-z]{1,4}\d+(\.\w+)*(:X\d+)?$"), LabelRule = new Regex(@"^\s*%L\d+\s*:");

        private sealed class Side
        {
            public readonly SortedDictionary<string, string[]> Cfg = new SortedDictionary<string, string[]>(StringComparer.Ordinal);
            public readonly SortedDictionary<uint, List<string>> Sec = new SortedDictionary<uint, List<string>>();
        }

        private static Side project = new Side(), plc = new Side();
        private static Dictionary<uint, List<string>> compiled = new Dictionary<uint, List<string>>();
        private static Dictionary<string, string> values = new Dictionary<string, string>(), backup = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> forced = new Dictionary<string, string>();
        private static readonly List<Tuple<int, string[]>> status = new List<Tuple<int, string[]>>();
        private static readonly List<Tuple<int, int, int, int, string[]>> errors = new List<Tuple<int, int, int, int, string[]>>();
        private static List<string> scanList = new List<string>();
        private static string[] readMemories = new string[0], link;
        private static bool connected, desynchro;
        private static SwCompilerPlcState state = SwCompilerPlcState.Undefined;

        protected BinaryCodeGen()
        {
        }

        #region Project, compile, status

        public static void CreateNewProject()
        {
            Reset();
            string part = null;
            ushort hardwareId = 0;
            CompilerDelegate.RaiseDefaultPlc(ref part, ref hardwareId);
            if (string.IsNullOrEmpty(part)) return;
            Put("DefaultPlc", part, hardwareId);
            Put("Base", part, true);
            CompilerDelegate.RaiseIsFamilyActivated(part.StartsWith("TM251") ? 49 : part.StartsWith("TM2") ? 48 : 0);
        }

        public static bool CloseCurrentProject() => Reset();

        internal static void DisposeRessources() => Reset();

        public static bool CompileProject()
        {
            Begin();
            Progress(0);
            Drop(project, "ModuleConf.");
            Drop(project, "ModuleQFallback.");
            var modules = Entries(project, "Module.");
            int expander = CompilerDelegate.RaiseLastLocalModuleIndex() + 1;
            for (int address = 1; address <= modules.Count; address++)
            {
                if (address == expander) continue;
                int a = address > expander ? address - 1 : address;
                if (new[] { "TM3A", "TM3T", "TM2A" }.Any(modules[address - 1][0].StartsWith))
                {
                    Put("ModuleConf." + a, Take((ref byte[] b, ref int n) => CompilerDelegate.RaiseConfForSpecialModule(a, ref b, ref n)));
                    Put("ModuleQFallback." + a, Take((ref byte[] b, ref int n) => CompilerDelegate.RaiseQFallBackForSpecialModule(a, ref b, ref n)));
                    continue;
                }

                byte[] buffer = null;
                int mode = 0, addr = 0, type = 0;
                CompilerDelegate.RaiseConfForDigitalModule(a, ref buffer, ref mode, ref addr, ref type);
                Put("ModuleConf." + a, buffer ?? new byte[0], mode, addr, type);
            }

            Put("LastLocalModuleIndex", expander - 1);
            Put("QFallbackModbusMapping", Take(CompilerDelegate.RaiseFallbackModbusMapping));
            Put("QFallbackEthIp", Take(CompilerDelegate.RaiseFallbackEthIp));
            Put("SmsPhones", Take(CompilerDelegate.RaiseSmsPhoneBuffer));
            var encoding = new ushort[0];
            Put("SmsMessages", Take((ref byte[] b, ref int n) => CompilerDelegate.RaiseSmsMessageBuffer(ref encoding, ref b, ref n)), encoding);
            encoding = new ushort[0];
            Put("SmsCommands", Take((ref byte[] b, ref int n) => CompilerDelegate.RaiseSmsCommandBuffer(ref encoding, ref b, ref n)), encoding);
            byte[] app = null, conf = null, mem = null;
            int appSize = 0, confSize = 0, memSize = 0;
            CompilerDelegate.RaiseDisplayBuffer(0x10000, 0x20000, 0x30000, ref app, ref appSize, ref conf, ref confSize, ref mem, ref memSize);
            Put("DisplayBuffers", Cut(app, appSize), Cut(conf, confSize), Cut(mem, memSize));
            Progress(50);

            errors.Clear();
            var written = new HashSet<string>();
            var warned = new HashSet<string>();
            foreach (var section in project.Sec)
            {
                for (int i = 0; i < section.Value.Count; i++)
                {
                    var t = section.Value[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 0)
                        AddError(EmptyLine, SwStatusMessageErrorLevel.PogError, i + 1, section.Key, i + 1, section.Key);
                    else if (t.Length > 1 && t[0].Equals("ST", StringComparison.OrdinalIgnoreCase) && !written.Add(t[1].ToUpperInvariant()) && warned.Add(t[1].ToUpperInvariant()))
                        AddError(CoilWrittenSeveralTimes, SwStatusMessageErrorLevel.SwMessageProgWarn, i + 1, section.Key, t[1]);
                }
            }

            compiled = Snapshot(project);
            Progress(100);
            return errors.All(e => e.Item2 != (int)SwStatusMessageErrorLevel.PogError);
        }

        public static void SetOnlineModifBuffers(uint instListBufferSize, uint programBufferSize) => Keep("OnlineModifBuffers", instListBufferSize, programBufferSize);

        public static bool GetOnlineModifBuffers(out uint instListBufferSize, out uint programBufferSize)
        {
            Begin();
            instListBufferSize = Num(project, "OnlineModifBuffers", 0);
            programBufferSize = Num(project, "OnlineModifBuffers", 1);
            return true;
        }

        public static bool SetMetaData(bool include, byte[] data, uint length, ushort checksum)
        {
            Begin();
            if (include) Put("Metadata", Cut(data, (int)length), checksum);
            else project.Cfg.Remove("Metadata");
            return true;
        }

        public static int GetCompilationErrorsNumber()
        {
            Begin();
            return errors.Count;
        }

        public static void GetCompilationError(int index, out int errorId, out int level, out int line, out int pouIndex, out string[] infos)
        {
            Begin();
            var e = errors[index];
            errorId = e.Item1;
            level = e.Item2;
            line = e.Item3;
            pouIndex = e.Item4;
            infos = e.Item5;
        }

        public static int GetBinaryCodeGenStatusNumber() => status.Count;

        public static void GetBinaryCodeGenStatus(int index, out int messageId, out string[] messageParams, out SwStatusMessageErrorLevel level)
        {
            messageId = status[index].Item1;
            messageParams = status[index].Item2;
            level = SwStatusMessageErrorLevel.PogError;
        }

        public static bool SaveProject_ToXML(string fileName) => Begin() && Write(fileName, new XElement("Project",
            project.Cfg.Select(c => new XElement("Config", new XAttribute("Key", c.Key), c.Value.Select(v => new XElement("Value", v)))),
            project.Sec.Select(s => new XElement("Section", new XAttribute("Number", s.Key), s.Value.Select(l => new XElement("Line", l))))).ToString());

        /// <summary>Tells the service the level management held, when it holds one (as new and old level).</summary>
        public static bool SetCatalogVersion(uint version)
        {
            Keep("CatalogVersion", version);
            ushort level = (ushort)Num(project, "LevelManagement", 0);
            return level == 0 || CompilerDelegate.RaiseSetCatalogVersion(level, ref level);
        }

        public static bool SetLevelManagement(SwCompilerLevelManagement level)
        {
            ushort old = (ushort)Num(project, "LevelManagement", 0);
            Keep("LevelManagement", (int)level);
            return CompilerDelegate.RaiseSetCatalogVersion((ushort)level, ref old);
        }

        public static bool SetSignature(uint signature) => Keep("Signature", signature);

        public static uint GetSignature()
        {
            Begin();
            return Num(project, "Signature", 0);
        }

        public static bool IsLocalAppEqualPlcApp() => Online(0x03) && Save(project) == Save(plc);

        public static bool GetAppMemUsage(out uint sizeIntConfigTable, out uint sizeIntFastUserLogic, out uint sizeIntModBuffer, out uint sizeIntReservedArea,
            out uint sizeIntApplicationTable, out uint sizeExtMetaData, out uint sizeExtMetaDataUsed, out uint sizeExtMemBits, out uint sizeExtMemBitsEdges,
            out uint sizeExtMemWords, out uint sizeExtConstantWords, out uint sizeExtLabels, out uint sizeExtSrTable, out uint sizeExtFbProcessing,
            out uint sizeExtGrafcetSteps, out uint sizeExtObjectsRtCfg, out uint sizeExtDisplay, out uint sizeExtMastUserLogic, out uint sizeExtModBuffer,
            out uint sizeExtBackupTable, out uint sizeExtUdfParams, out uint sizeExtUdfVars, out uint sizeExtUdfRets)
        {
            Begin();
            uint Objects(params SwCompilerObjectsType[] types) => (uint)types.Sum(t => (long)Num(project, "NumberOfObjects." + t, 0));
            var lines = project.Sec.Values.SelectMany(l => l).ToList();
            sizeIntConfigTable = 8 * (uint)project.Cfg.Count;
            sizeIntApplicationTable = 8 * (uint)project.Sec.Count;
            sizeExtMastUserLogic = 4 * (uint)lines.Count(l => !string.IsNullOrWhiteSpace(l));
            sizeExtLabels = 4 * (uint)lines.Count(l => LabelRule.IsMatch(l));
            sizeIntModBuffer = Num(project, "OnlineModifBuffers", 0);
            sizeExtModBuffer = Num(project, "OnlineModifBuffers", 1);
            sizeExtMetaData = sizeExtMetaDataUsed = (uint)Bytes(project, "Metadata", 0).Length;
            sizeExtMemBits = sizeExtMemBitsEdges = (Objects(BIT_WORDS) + 7) / 8;
            sizeExtMemWords = 2 * Objects(MEM_WORDS);
            sizeExtConstantWords = 2 * Objects(CST_WORDS);
            sizeExtSrTable = 4 * Objects(SBRS);
            sizeExtGrafcetSteps = (Objects(STEPS) + 7) / 8;
            sizeExtFbProcessing = 16 * Objects(TMS, CPT, REGCS, DRMS,
                FCS, SCRPTS, HCS, PTO_CHAN);
            sizeExtDisplay = Num(project, "Display", 3) + Num(project, "Display", 4);
            sizeIntFastUserLogic = sizeIntReservedArea = sizeExtObjectsRtCfg = sizeExtBackupTable = sizeExtUdfParams = sizeExtUdfVars = sizeExtUdfRets = 0;
            return true;
        }

        public static void GetProgramLineInfo(ref uint total, ref uint free)
        {
            Begin();
            total = 10000;
            free = total - Math.Min(total, (uint)project.Sec.Values.Sum(l => l.Count));
        }

        public static void GenerateBinaryFile(string outputFolderPath)
        {
            Begin();
            string folder = AppData(false);
            Write(Path.Combine(string.IsNullOrEmpty(outputFolderPath) ? folder : outputFolderPath, "Application.bin"), Save(project, null, "binary file"));
        }

        /// <summary>Writes the binary file, after a header naming the CPU and the options, to destFolder/fileName.</summary>
        public static void LaunchBinaryParser(string filePath, string cpuRef, string fileName, string options, string destFolder, bool printConsoleResult)
        {
            Begin();
            string text = Read(filePath), driver = null, folder = AppData(true), listing = "# CPU " + cpuRef + ", options " + options + "\n" + text;
            CompilerDelegate.RaiseModbusDrvPath(ref driver);
            if (text != null && Write(Path.Combine(string.IsNullOrEmpty(destFolder) ? folder : destFolder, fileName), listing) && printConsoleResult) Console.Write(listing);
        }

        public static bool GenerateSimulatorExchangeFile(byte[] path, uint byteLength)
        {
            Begin();
            string language = string.Empty;
            CliCallbacks.RaiseSmbLanguage(ref language);
            return Write(Encoding.Unicode.GetString(path, 0, (int)Math.Min(byteLength, path.Length)), Save(project, null, "simulator language=" + language));
        }

        #endregion

        #region Program

        public static bool AddNewSection(uint section, SwCompilerSectionType type, SwCompilerSectionDisplay display, ushort grafcetNumber)
        {
            if (project.Sec.ContainsKey(section)) foreach (uint above in project.Sec.Keys.Where(k => k > section).ToList()) project.Sec.Remove(above);
            project.Sec[section] = new List<string>();
            return Keep("Section." + section, type, display, grafcetNumber);
        }

        public static bool SetSubroutineNumber(int section, uint number) => Lines((uint)section) != null && Keep("Subroutine." + section, number);

        public static bool SetUserDefineFunctionNumber(int section, uint number) => Lines((uint)section) != null && Keep("UserFunction." + section, number);

        public static bool InsertLine(uint section, uint line, string text, SwCompilerModifOnlineMode mode, uint rungSize, bool isRungValid, out bool hasChange)
        {
            var lines = Lines(section);
            hasChange = lines != null && line >= 1 && line <= lines.Count + 1;
            if (hasChange) lines.Insert((int)line - 1, text ?? string.Empty);
            return hasChange || (lines != null && Fail(NoLine, line, section));
        }

        public static bool ReplaceLine(uint pou, uint line, string text, bool isRungValid, ref bool rungIsUpToDate)
        {
            if (!Exists(pou, line - 1L)) return false;
            project.Sec[pou][(int)line - 1] = text ?? string.Empty;
            rungIsUpToDate = isRungValid;
            return true;
        }

        public static bool DeleteLine(uint section, uint line, SwCompilerModifOnlineMode mode, bool isRungValid, out bool hasChange)
        {
            hasChange = Exists(section, line - 1L);
            if (hasChange) project.Sec[section].RemoveAt((int)line - 1);
            return hasChange;
        }

        public static bool DeleteLines(uint section, uint startLine, uint endLine)
        {
            uint first = Math.Min(startLine, endLine), last = Math.Max(startLine, endLine);
            if (!Exists(section, last)) return false;
            project.Sec[section].RemoveRange((int)first, (int)(last - first + 1));
            return true;
        }

        /// <summary>A comment line starts with "(*".</summary>
        public static bool IsLineComment(uint line, uint pou) => Exists(pou, line) && project.Sec[pou][(int)line].TrimStart().StartsWith("(*");

        /// <summary>A label line starts with "%Ln:".</summary>
        public static bool IsLineLabel(uint line, uint pou) => Exists(pou, line) && LabelRule.IsMatch(project.Sec[pou][(int)line]);

        /// <summary>Inserted or changed since the last CompileProject.</summary>
        public static bool IsLineModified(uint line, uint pou) => Exists(pou, line) && Modified(line, pou);

        /// <summary>Compiled as it is now, without compilation error.</summary>
        public static bool IsLineValidated(uint line, uint pou) => Exists(pou, line) && !Modified(line, pou) && errors.All(e => e.Item4 != pou || e.Item3 != line + 1);

        #endregion

        #region Configuration (kept on the project side)

        public static bool SetBase(string cpuReference, bool firstSet) => Keep("Base", cpuReference, firstSet);

        public static bool SetCartridge(string reference, uint slot, ushort[] types, ushort[] scopes, ushort min0, ushort min1, ushort min2, ushort min3,
            ushort max0, ushort max1, ushort max2, ushort max3, ushort[] filters, ushort fallback0, ushort fallback1)
            => Keep("Cartridge." + slot, reference, types, scopes, min0, min1, min2, min3, max0, max1, max2, max3, filters, fallback0, fallback1);

        /// <summary>Inserts the module at that address (1-based position); Delete/Move return false when the reference is not there.</summary>
        public static bool AddExpansionModule(string reference, uint address, object isOptional, byte catalogVersion)
            => MoveModule(null, 0, Math.Max(1, address), Texts(reference, isOptional, catalogVersion));

        public static bool DeleteExpansionModule(string reference, uint address) => MoveModule(reference, address, 0, null);

        public static bool MoveExpansionModule(string reference, uint oldAddress, uint newAddress) => MoveModule(reference, oldAddress, newAddress, null);

        public static bool SetDigitalExpansionModuleFallback(uint address, uint mask) => Keep("ExpansionFallback." + address, mask);

        public static bool SetBaseDigitalOutputStatus(uint output) => Keep("BaseOutputStatus", output);

        public static bool SetBaseDigitalOutputsFallbackValues(ushort mask0, ushort mask16) => Keep("BaseOutputsFallback", mask0, mask16);

        public static bool SetBaseDigitalInputFilter(uint ms3, uint ms12, ushort ms3High, ushort ms12High) => Keep("BaseInputFilter", ms3, ms12, ms3High, ms12High);

        public static bool SetBaseDigitalInputLatch(uint mask) => Keep("BaseInputLatch", mask);

        public static bool SetBaseDigitalInputEvents(uint index, SwCompilerBaseDigitalInputTrigger trigger, uint subroutine, uint priority)
            => Keep("BaseInputEvent." + index, trigger, subroutine, priority);

        public static bool SetRunStopEntry(uint input) => Keep("RunStopEntry", input);

        public static bool SetSerialLine(SwCompilerSerialLinePort port, ushort slave, ushort protocol, ushort polarization, ushort medium, uint baud, uint detection,
            uint dataBits, uint parity, uint stopBits, uint response, uint frame, uint end1, uint start, uint end2, uint length, bool inhibit, object sendChar)
            => Keep("SerialLine." + port, slave, protocol, polarization, medium, baud, detection, dataBits, parity, stopBits, response, frame, end1, start, end2,
                length, inhibit, sendChar);

        /// <summary>Starts a new IO-scanner device list: GetModbusIoScannerBuffers describes the devices set since.</summary>
        public static bool SetModbusIoScanManager(byte lineType, byte devices, byte port, ushort digitalLength, ushort registerLength, byte[] digital, byte[] register)
            => Drop(project, "IoScanDevice.") && Keep("IoScanManager", lineType, devices, port, digitalLength, registerLength,
                Cut(digital, digitalLength), Cut(register, registerLength));

        /// <summary>Keeps the device packed as the native structures (arrays padded to their SizeConst).</summary>
        public static bool SetModbusIoScanDevice(byte lineType, byte deviceId, ushort drvAddress, byte generalType, byte slaveOrUnitId, byte responseTime,
            byte[] ipBytes, byte nbInitRequests, byte nbChannels, SwCompilerStruct_INIT_REQUEST[] initRequests, SwCompilerStruct_CHANNEL[] channels,
            ushort deviceTypeId, ushort resetMemBit, string vendorName, string productCode, string revision, Wa.SwCompilerStruct_CONF_TABLE_EXPIO modules,
            byte nbModules, byte buffered, object delayBetweenInitReq, object nbRetriesOnExcepInitReq)
        {
            var ip = Pad(ipBytes, 4);
            var expio = modules;
            expio.cfg = Enumerable.Range(0, 16).Select(i =>
            {
                var m = modules.cfg != null && i < modules.cfg.Length ? modules.cfg[i] : default(Wa.SwCompilerStruct_CF_OBJ_BC_DIO);
                m.confModule = Pad(m.confModule, 128);
                return m;
            }).ToArray();
            var device = new Wa.SwCompilerStruct_MODBUS_IO_SCAN_DEVICE
            {
                deviceRef = deviceTypeId, slaveAddr = slaveOrUnitId, responseTime = responseTime, drvAddr = drvAddress, drvType = generalType,
                ioScanDevFlags = buffered, ip = (uint)(ip[0] | ip[1] << 8 | ip[2] << 16 | ip[3] << 24), nbInitRequest = nbInitRequests, nbChannel = nbChannels,
                offsetResetMemBit = resetMemBit, VendorName = Ascii(vendorName, 20), ProductCode = Ascii(productCode, 12), MajorMinorRevision = Ascii(revision, 8),
                objExpIoBC = expio, reserved = new byte[2], delayBetweenInitReq = Convert.ToByte(delayBetweenInitReq, Inv),
                nbRetriesOnExcepInitReq = Convert.ToByte(nbRetriesOnExcepInitReq, Inv)
            };
            return Keep("IoScanDevice." + Entries(project, "IoScanDevice.").Count.ToString("D3", Inv), Pack(device),
                (channels ?? new SwCompilerStruct_CHANNEL[0]).SelectMany(c => Pack(c)).ToArray(),
                (initRequests ?? new SwCompilerStruct_INIT_REQUEST[0]).SelectMany(r => Pack(new SwCompilerStruct_INIT_REQUEST
                {
                    functionCode = r.functionCode, length = r.length, registerOffset = r.registerOffset, initValue = Pad(r.initValue, 16), bufferedInitRequest = r.bufferedInitRequest
                })).ToArray(),
                expio.cfg.Take(modules.numObjects).SelectMany(m => Pack(m)).ToArray(), lineType, deviceId, nbModules);
        }

        public static bool SetEthernetIp(ushort inInstance, ushort outInstance, ushort inSize, ushort outSize) => Keep("EthernetIp", inInstance, outInstance, inSize, outSize);

        public static bool SetModbusMapping(ushort unitId, ushort holding, ushort input) => Keep("ModbusMapping", unitId, holding, input);

        public static bool SetDisplay(object version, object labelVersion, object bitmapVersion, uint actionSize, uint imagesSize, uint checkSum)
            => Keep("Display", version, labelVersion, bitmapVersion, actionSize, imagesSize, checkSum);

        public static bool SetCommandHayes1(string command, ushort length, ushort modemId, ushort line) => Keep("ModemCommand." + line, command, length, modemId);

        /// <summary>Accepts a non-empty command (the stand-in has no modem to send it to).</summary>
        public static bool SendCommandHayes1(string command) => Begin() && !string.IsNullOrEmpty(command);

        public static bool SetNumberOfObjects(SwCompilerObjectsType type, uint count) => Keep("NumberOfObjects." + type, count);

        public static bool SetObjectMemoryAllocCfgMask(uint mask) => Keep("ObjectMemoryAllocCfgMask", mask);

        public static bool SetFastScanPeriod(uint period) => Keep("FastScanPeriod", period);

        public static bool SetScanPeriodAndWatchDog(uint scanPeriod, uint watchdog) => Keep("ScanPeriodAndWatchDog", scanPeriod, watchdog);

        public static bool SetRunMode(SwCompilerRunMode mode) => Keep("RunMode", mode);

        public static bool SetGlobalFlags(byte flags) => Keep("GlobalFlags", flags);

        public static bool SetTimer(uint i, SwCompilerTimerType type, SwCompilerTimerTimeBase timeBase, uint preset, object adjustable, object retentive, object dynamic)
            => Keep("Timer." + i, type, timeBase, preset, adjustable, retentive, dynamic);

        public static bool SetCounter(uint i, SwCompilerCounterType type, object preset, object adjustable) => Keep("Counter." + i, type, preset, adjustable);

        public static bool SetFastCounter(uint i, SwCompilerFastCounterType type, object preset, bool adjustable) => Keep("FastCounter." + i, type, preset, adjustable);

        public static bool SetConstant(SwCompilerConstantType type, uint i, ushort value) => Keep("Constant." + i, type, value);

        public static bool SetRegister(uint i, SwCompilerRegisterType type) => Keep("Register." + i, type);

        public static bool SetDrum(uint i, uint steps, int[] stepMasks, string[] bits) => Keep("Drum." + i, steps, stepMasks, bits);

        public static bool SetScheduleBlock(uint i, object configured, uint startMonth, uint startDay, string start, uint endMonth, uint endDay, string end, object output, uint days)
            => Keep("ScheduleBlock." + i, configured, startMonth, startDay, start, endMonth, endDay, end, output, days);

        public static bool SetHighSpeedCounter(uint i, SwCompilerHighSpeedCounterType type, object preset, bool adjustable, bool presetInput, bool catchInput,
            SwCompilerHighSpeedCounterReflexOutput lessS0, SwCompilerHighSpeedCounterReflexOutput geS0, SwCompilerHighSpeedCounterReflexOutput geS1, object s0, object s1,
            SwCompilerHighSpeedCounterTrigger trigger0, SwCompilerHighSpeedCounterTrigger trigger1, uint sr0, uint sr1, uint priority0, uint priority1,
            SwCompilerHighSpeedCounterTimeWindow window, object doubleWord)
            => Keep("HighSpeedCounter." + i, type, preset, adjustable, presetInput, catchInput, lessS0, geS0, geS1, s0, s1, trigger0, trigger1, sr0, sr1,
                priority0, priority1, window, doubleWord);

        public static bool SetPto(ushort i, ushort outputMode, object limits, object low, object high, int maxVel, int startVel, int stopVel, int maxAcc, int maxDec,
            int stopDec, object refIn, ushort refType, object probeIn, object zIn, object backlash, short zType, ushort out2, ushort refInput, ushort probe, ushort z, ushort out1)
            => Keep("Pto." + i, outputMode, limits, low, high, maxVel, startVel, stopVel, maxAcc, maxDec, stopDec, refIn, refType, probeIn, zIn, backlash, zType,
                out2, refInput, probe, z, out1);

        public static bool SetFrequencyGenerator(ushort i, uint frequency) => Keep("FrequencyGenerator." + i, frequency);

        public static bool SetPlsPwm(uint i, SwCompilerPlsPwmType type, SwCompilerPlsPwmTimeBase timeBase, uint preset, object adjustable)
            => Keep("PlsPwm." + i, type, timeBase, preset, adjustable);

        public static bool SetMotionTaskTable(ushort i, ushort steps, object probeWindowOnly, object first, object last, string[] delays, string[] events,
            byte[] motionTypes, byte[] nextSteps, byte[] ptos)
            => Keep("MotionTaskTable." + i, steps, probeWindowOnly, first, last, delays, events, motionTypes, nextSteps, ptos);

        public static bool SetPid(uint i, bool enabled, SwCompilerPidOperationMode mode, object word, object statesOn, object states, object measure, object convOn,
            object convMax, object convMin, object alarmsOn, object lowValue, object lowOut, object highValue, object highOut, object setpoint, object kp, object ti,
            object td, object period, string corrector, object atOn, SwCompilerPidCorrectorDynamic dynamic, object dynamicWord, object trigger,
            SwCompilerPidOutputAction action, object actionBit, SwCompilerPidOutputLimit limit, object limitsBit, object max, object min,
            SwCompilerPidOutputManualMode manual, object manualBit, object manualOut, object analogOut, object pwmOn, object pwmPeriod, object pwmBit,
            object filterOn, object filter, object rangeOn, object rangeMin, object rangeMax)
            => Keep("Pid." + i, enabled, mode, word, statesOn, states, measure, convOn, convMax, convMin, alarmsOn, lowValue, lowOut, highValue, highOut,
                setpoint, kp, ti, td, period, corrector, atOn, dynamic, dynamicWord, trigger, action, actionBit, limit, limitsBit, max, min, manual, manualBit,
                manualOut, analogOut, pwmOn, pwmPeriod, pwmBit, filterOn, filter, rangeOn, rangeMin, rangeMax);

        public static bool SetMcPowerPto(ushort i, ushort axis) => Keep("McPowerPto." + i, axis);

        public static bool SetMcMoveVelocityPto(ushort i, ushort axis, int vel, int acc, int dec, ushort jerk, int dir, ushort buffer)
            => Keep("McMoveVelocityPto." + i, axis, vel, acc, dec, jerk, dir, buffer);

        public static bool SetMcMoveRelativePto(ushort i, ushort axis, int distance, int vel, int acc, int dec, ushort jerk, ushort buffer)
            => Keep("McMoveRelativePto." + i, axis, distance, vel, acc, dec, jerk, buffer);

        public static bool SetMcMoveAbsolutePto(ushort i, ushort axis, int position, int vel, int acc, int dec, ushort jerk, ushort buffer)
            => Keep("McMoveAbsolutePto." + i, axis, position, vel, acc, dec, jerk, buffer);

        public static bool SetMcHomePto(ushort i, ushort axis, int position, int highVel, int lowVel, int acc, int dec, int offset, ushort mode, int dir, ushort jerk)
            => Keep("McHomePto." + i, axis, position, highVel, lowVel, acc, dec, offset, mode, dir, jerk);

        public static bool SetMcSetPositionPto(ushort i, ushort axis, int position) => Keep("McSetPositionPto." + i, axis, position);

        public static bool SetMcStopPto(ushort i, ushort axis, int dec, ushort jerk) => Keep("McStopPto." + i, axis, dec, jerk);

        public static bool SetMcHaltPto(ushort i, ushort axis, int dec, ushort buffer, ushort jerk) => Keep("McHaltPto." + i, axis, dec, buffer, jerk);

        public static bool SetMcReadActualVelocityPto(ushort i, ushort axis) => Keep("McReadActualVelocityPto." + i, axis);

        public static bool SetMcReadActualPositionPto(ushort i, ushort axis) => Keep("McReadActualPositionPto." + i, axis);

        public static bool SetMcReadStsPto(ushort i, ushort axis) => Keep("McReadStsPto." + i, axis);

        public static bool SetMcReadMotionStatePto(ushort i, ushort axis) => Keep("McReadMotionStatePto." + i, axis);

        public static bool SetMcReadAxisErrorPto(ushort i, ushort axis) => Keep("McReadAxisErrorPto." + i, axis);

        public static bool SetMcResetPto(ushort i, ushort axis) => Keep("McResetPto." + i, axis);

        public static bool SetMcTouchProbePto(ushort i, ushort axis, int first, int last) => Keep("McTouchProbePto." + i, axis, first, last);

        public static bool SetMcAbortTriggerPto(ushort i, ushort axis) => Keep("McAbortTriggerPto." + i, axis);

        public static bool SetMcReadParameterPto(ushort i, ushort axis, ushort parameter) => Keep("McReadParameterPto." + i, axis, parameter);

        public static bool SetMcWriteParameterPto(ushort i, ushort axis, ushort parameter, int value) => Keep("McWriteParameterPto." + i, axis, parameter, value);

        public static bool SetMotionTaskPto(ushort i, ushort axis, ushort table, ushort start, ushort end) => Keep("MotionTaskPto." + i, axis, table, start, end);

        public static bool SetReadVar(ushort i, ushort link, ushort id, ushort timeout, ushort type, ushort first, ushort count, ushort data)
            => Keep("ReadVar." + i, link, id, timeout, type, first, count, data);

        public static bool SetWriteVar(ushort i, ushort link, ushort id, ushort timeout, ushort type, ushort first, ushort count, ushort data)
            => Keep("WriteVar." + i, link, id, timeout, type, first, count, data);

        public static bool SetWriteReadVar(ushort i, ushort link, ushort id, ushort timeout, ushort type, ushort firstOut, ushort countOut, ushort dataOut,
            ushort firstIn, ushort countIn, ushort dataIn)
            => Keep("WriteReadVar." + i, link, id, timeout, type, firstOut, countOut, dataOut, firstIn, countIn, dataIn);

        public static bool SetSendRecvMsg(ushort i, ushort link, ushort id, ushort timeout, ushort sendCount, ushort sendBuffer, ushort recvSize, ushort recvBuffer)
            => Keep("SendRecvMsg." + i, link, id, timeout, sendCount, sendBuffer, recvSize, recvBuffer);

        public static bool SetSendRecvSms(ushort i, ushort link, ushort timeout, ushort table, int valueA, int valueB, int maskPhone)
            => Keep("SendRecvSms." + i, link, timeout, table, valueA, valueB, maskPhone);

        public static bool SetRtc(byte i, ushort day, ushort month, ushort year, ushort hours, ushort minutes, ushort seconds)
            => Keep("Rtc." + i, day, month, year, hours, minutes, seconds);

        public static bool SetDataLog(byte i, ushort type, ushort addDateTime, ushort maxSize, string[] addresses, byte[] objectTypes, string header)
            => Keep("DataLog." + i, type, addDateTime, maxSize, addresses, objectTypes, header);

        public static bool SetPowerAtv(byte i, byte axis) => Keep("PowerAtv." + i, axis);

        public static bool SetResetAtv(byte i, byte axis) => Keep("ResetAtv." + i, axis);

        public static bool SetJogAtv(byte i, byte axis, short velocity) => Keep("JogAtv." + i, axis, velocity);

        public static bool SetMoveVelocityAtv(byte i, byte axis, short velocity) => Keep("MoveVelocityAtv." + i, axis, velocity);

        public static bool SetStopAtv(byte i, byte axis) => Keep("StopAtv." + i, axis);

        public static bool SetReadStatusAtv(byte i, byte axis) => Keep("ReadStatusAtv." + i, axis);

        public static bool SetReadMotionStateAtv(byte i, byte axis) => Keep("ReadMotionStateAtv." + i, axis);

        public static bool SetPassword(bool appActive, string appPassword, bool downloadActive, string downloadPassword)
            => Keep("Password", appActive, appPassword, downloadActive, downloadPassword);

        public static bool SetAppProtection(bool isProtected, bool isDownloadProtected) => Keep("Protection", isProtected, isDownloadProtected);

        #endregion

        #region Connection and controller

        public static bool SetSerialConnection(string portNumber, string unitAddress, string baudRate, string parity, string stopBits, string globalTimeout,
            string interCarTimeout, string phoneNumber, bool keepModbusParameters, string dataBits, string atInitCommand, string escapeChars, bool automaticInterCarTimeout)
            => SetLink("Serial", portNumber, unitAddress, baudRate, parity, stopBits, globalTimeout, interCarTimeout, phoneNumber, keepModbusParameters, dataBits,
                atInitCommand, escapeChars, automaticInterCarTimeout);

        public static bool SetUSBConnection(string symbolic, string timeout, string unitId) => SetLink("USB", symbolic, timeout, unitId);

        /// <summary>The address is only recorded.</summary>
        public static bool SetEthernetConnection(string ipAddress, string unitAddress, string tcpIpTimeout, string tcpIpBreakTimeout)
            => SetLink("Ethernet", ipAddress, unitAddress, tcpIpTimeout, tcpIpBreakTimeout);

        public static bool ConnectToPLC()
        {
            Begin();
            if (link == null) return Fail(NoConnectionParameters);
            bool comLog = false;
            int sec = 0, usec = 0;
            CliCallbacks.RaiseShowComLog(ref comLog);
            CompilerDelegate.RaiseMakeConnectionTimeout(ref sec, ref usec);
            return connected = true;
        }

        public static bool IsPLCConnected() => Begin() && connected;

        public static bool DisconnectFromPLC(bool doBackup)
        {
            if (!Online(0x11)) return false;
            if (doBackup) backup = new Dictionary<string, string>(values);
            connected = false;
            return true;
        }

        public static bool RunPLC() => Online(0x40) && SetState(SwCompilerPlcState.Run);

        public static bool StopPLC() => Online(0x41) && SetState(SwCompilerPlcState.Stop);

        /// <summary>Stop; the memory values go back to 0 (first copied to the backup store when asked).</summary>
        public static bool InitPLC(bool doBackup)
        {
            if (!Online(0x42)) return false;
            if (doBackup) backup = new Dictionary<string, string>(values);
            values.Clear();
            return SetState(SwCompilerPlcState.Stop);
        }

        public static bool GetPlcState(ref SwCompilerPlcState plcState)
        {
            if (!Online(0x04)) return false;
            plcState = state;
            return true;
        }

        /// <summary>Asks (OK/Cancel) before overwriting a different application and stops on Cancel; memory values are cleared unless kept.</summary>
        public static bool PCToPLCTransfert(bool keepMemories)
        {
            if (!Online(0x80) || (plc.Cfg.Count + plc.Sec.Count > 0 && Save(plc) != Save(project)
                && CliCallbacks.RaiseShowMessageQuestion(OverwriteApplication, new string[0], 0, (int)SwStatusMessageErrorLevel.SwMessageProgWarn) == 2))
                return false;
            Progress(0);
            plc = Copy(project);
            if (!keepMemories) values.Clear();
            Progress(50, 100);
            return SetState(SwCompilerPlcState.Stop);
        }

        public static bool PLCToPCTransfert() => Online(0x28) && Progress(0) && Upload() && Progress(50, 100);

        public static bool GetMetaData(ref bool hasMetadata, ref byte[] metadata, ref uint profilerStructSize, ref ushort crc)
        {
            Begin();
            metadata = Bytes(plc, "Metadata", 0);
            hasMetadata = metadata.Length > 0;
            profilerStructSize = (uint)metadata.Length;
            crc = (ushort)Num(plc, "Metadata", 1);
            return true;
        }

        public static bool DownloadMetadata(byte[] data, uint length, ushort checksum)
        {
            if (!Online(0x29)) return false;
            plc.Cfg["Metadata"] = Texts(Cut(data, (int)length), checksum);
            return true;
        }

        public static bool SetMetadataDesynchroWithApp(bool isDesynchro)
        {
            if (!Online(0x29)) return false;
            desynchro = isDesynchro;
            return true;
        }

        public static bool GetMetadataDesynchroWithApp(ref bool isDesynchro)
        {
            if (!Online(0x28)) return false;
            isDesynchro = desynchro;
            return true;
        }

        public static bool GetDevicePatchNumber(out ushort patchNumberType, out ushort patchNumber)
        {
            bool ok = Online(0x02);
            patchNumberType = ok ? FwPatchType : (ushort)0;
            patchNumber = ok ? FwPatch : (ushort)0;
            return ok;
        }

        public static bool GetFirmwareVersion(out ushort major, out ushort minor)
        {
            bool ok = Online(0x02);
            major = ok ? FwMajor : (ushort)0;
            minor = ok ? FwMinor : (ushort)0;
            return ok;
        }

        /// <summary>The CPU's hardware id, then one per expansion module of the application in the controller; empty when it holds none.</summary>
        public static bool GetExpModIDs(ref ushort[] ids)
        {
            if (!Online(0x02)) return false;
            ids = plc.Cfg.ContainsKey("Base") ? new[] { Get(plc, "Base", 0) }.Concat(Entries(plc, "Module.").Select(m => m[0])).Select(HardwareId).ToArray() : new ushort[0];
            return true;
        }

        public static bool GetCartridgeIDs(ref ushort logicModuleId, ref ushort busModuleId)
        {
            if (!Online(0x02)) return false;
            var cartridges = Entries(plc, "Cartridge.");
            logicModuleId = cartridges.Count > 0 ? HardwareId(cartridges[0][0]) : logicModuleId;
            busModuleId = cartridges.Count > 1 ? HardwareId(cartridges[1][0]) : busModuleId;
            return true;
        }

        public static bool GetKampaiModulesInfo(ref ushort[] moduleIds, ref ushort[] versions)
        {
            if (!Online(0x02)) return false;
            var modules = Entries(plc, "Module.");
            moduleIds = modules.Select(m => HardwareId(m[0])).ToArray();
            versions = modules.Select(m => m[2] == "0" ? (ushort)0xFFFF : ushort.Parse(m[2], Inv)).ToArray();
            return true;
        }

        public static bool GetPlcAppProtection(ref bool isProtected, ref bool isDownloadProtected)
        {
            if (!Online(0x03)) return false;
            isProtected = Get(plc, "Protection", 0) == bool.TrueString;
            isDownloadProtected = Get(plc, "Protection", 1) == bool.TrueString;
            return true;
        }

        public static bool GetPlcAppPassword(ref string appPassword, ref string downloadPassword)
        {
            if (!Online(0x03)) return false;
            appPassword = Get(plc, "Password", 0) == bool.TrueString ? Get(plc, "Password", 1) : string.Empty;
            downloadPassword = Get(plc, "Password", 2) == bool.TrueString ? Get(plc, "Password", 3) : string.Empty;
            return true;
        }

        public static bool GetPlcAppCompatibility(ref bool isCompatible)
        {
            if (!Online(0x03)) return false;
            isCompatible = plc.Cfg.Count + plc.Sec.Count > 0 && Num(plc, "LevelManagement", 0) <= MaxLevel;
            return true;
        }

        /// <summary>The highest level management the stand-in controller's firmware supports (18).</summary>
        public static bool GetMaxCompFlag(ref ushort maxCompFlag)
        {
            if (!Online(0x02)) return false;
            maxCompFlag = MaxLevel;
            return true;
        }

        public static bool SetScanList(string[] ioObjects, string[] objects)
        {
            Begin();
            scanList = (ioObjects ?? new string[0]).Concat(objects ?? new string[0]).Distinct().ToList();
            return true;
        }

        public static bool AddObjectToScanList(string address, bool isIo)
        {
            Begin();
            if (!scanList.Contains(address)) scanList.Add(address);
            return true;
        }

        /// <summary>"ADDRESS;VALUE" per scan-list entry (";FORCE" appended when forced), values as written online, "0" by default.</summary>
        public static bool UpdateAndReadScanList(ref string[] objectValues)
        {
            if (!Online(0x24)) return false;
            objectValues = scanList.Select(a => a + ";" + Value(a) + (forced.TryGetValue(Norm(a), out var f) ? ";" + f : string.Empty)).ToArray();
            return true;
        }

        public static bool WriteObjectOnline(string address, string value)
        {
            if (!Online(0x25) || !Known(address)) return connected && Fail(UnknownAddress, address);
            values[Norm(address)] = value;
            return true;
        }

        public static bool ForceOnlineIO(Enum forceType, string address)
        {
            if (!Online(0x75) || !Known(address)) return connected && Fail(UnknownAddress, address);
            forced[Norm(address)] = Str(forceType);
            return true;
        }

        public static bool SetReadMemories(string[] memories)
        {
            Begin();
            readMemories = memories ?? new string[0];
            return true;
        }

        public static bool ReadMemories(ref string[] memoryValues)
        {
            if (!Online(0x24)) return false;
            memoryValues = readMemories.Select(a => a + ";" + Value(a)).ToArray();
            return true;
        }

        /// <summary>Copies the controller's memory values into its backup store.</summary>
        public static bool BackupPLC()
        {
            if (!Online(0x36)) return false;
            backup = new Dictionary<string, string>(values);
            return true;
        }

        #endregion

        #region Read-back of what the compile callbacks gave

        public static bool GetLastLocalModuleIndex(ref uint index)
        {
            Begin();
            index = project.Cfg.ContainsKey("LastLocalModuleIndex") ? Num(project, "LastLocalModuleIndex", 0) : 0xFF;
            return true;
        }

        public static bool GetQFallbackModuleConf(uint moduleIndex, ref byte[] conf) => ReadBack("ModuleQFallback." + moduleIndex, ref conf);

        public static bool GetQFallbackEthIpConf(ref byte[] conf) => ReadBack("QFallbackEthIp", ref conf);

        public static bool GetQFallbackModbusMappingConf(ref byte[] conf) => ReadBack("QFallbackModbusMapping", ref conf);

        /// <summary>sizeInfo/data from the SMS message buffer, fixedIpAddr/dataFixedIpAddr from the command buffer, names from the phone buffer.</summary>
        public static bool GetSMSConf(ref ushort[] sizeInfo, ref byte[] data, ref ushort[] fixedIpAddr, ref byte[] dataFixedIpAddr, ref byte[] names)
        {
            Begin();
            data = Bytes(project, "SmsMessages", 0);
            sizeInfo = Arr(Get(project, "SmsMessages", 1)).Select(s => ushort.Parse(s, Inv)).ToArray();
            dataFixedIpAddr = Bytes(project, "SmsCommands", 0);
            fixedIpAddr = Arr(Get(project, "SmsCommands", 1)).Select(s => ushort.Parse(s, Inv)).ToArray();
            names = Bytes(project, "SmsPhones", 0);
            return true;
        }

        /// <summary>From SetMotionTaskTable: axis = PTO numbers as text, lksDesc = "delay;event" per step, axisOpt = PTO numbers,
        /// kineticOpt = motion types, lksOpt = next steps.</summary>
        public static bool GetMotionTaskTable(ushort index, ref string[] axis, ref string[] lksDesc, ref byte[] axisOpt, ref byte[] kineticOpt, ref byte[] lksOpt)
        {
            Begin();
            string key = "MotionTaskTable." + index;
            axisOpt = Bytes(project, key, 8);
            axis = axisOpt.Select(p => p.ToString(Inv)).ToArray();
            lksDesc = Arr(Get(project, key, 4)).Zip(Arr(Get(project, key, 5)), (d, e) => d + ";" + e).ToArray();
            kineticOpt = Bytes(project, key, 6);
            lksOpt = Bytes(project, key, 7);
            return true;
        }

        /// <summary>screenName / currentScreen / lastScreen = the application / configuration / memory buffers of OnGetGetDisplayBuffer.</summary>
        public static bool GetDisplayBuffer(ref byte[] screenName, ref uint screenNameLen, ref byte[] currentScreen, ref uint currentLen, ref byte[] lastScreen, ref uint lastLen)
        {
            Begin();
            screenNameLen = (uint)(screenName = Bytes(project, "DisplayBuffers", 0)).Length;
            currentLen = (uint)(currentScreen = Bytes(project, "DisplayBuffers", 1)).Length;
            lastLen = (uint)(lastScreen = Bytes(project, "DisplayBuffers", 2)).Length;
            return true;
        }

        /// <summary>What SetModbusIoScanDevice received, device after device; tmbc / tmbci = SetModbusIoScanManager's digital / register fallbacks.</summary>
        public static bool GetModbusIoScannerBuffers(ref byte[] scannerBuffer, ref byte[] initRequestsBuffer, ref byte[] channelsBuffer,
            ref byte[] tmbcBuffer, ref byte[] tmbciBuffer, ref byte[] cfObjBcDioBuffer)
        {
            Begin();
            var devices = Entries(project, "IoScanDevice.");
            byte[] Part(int i) => devices.SelectMany(d => Convert.FromBase64String(d[i])).ToArray();
            scannerBuffer = Part(0);
            channelsBuffer = Part(1);
            initRequestsBuffer = Part(2);
            cfObjBcDioBuffer = Part(3);
            tmbcBuffer = Bytes(project, "IoScanManager", 5);
            tmbciBuffer = Bytes(project, "IoScanManager", 6);
            return true;
        }

        #endregion

        #region Controller memory management (total 2 steps; progress 0, 50, 100)

        public static bool BackupFromController(SwCompilerMemoryManagement_DestSourceType type, uint optionMask, string path, ref uint totalSteps, ref uint stepsDone)
            => Online(0x36) && Start(ref totalSteps, ref stepsDone) && Write(FilePath(type, path), Save(plc, values, "backup, option mask " + optionMask)) && Done(ref stepsDone);

        public static bool RestoreFromController(SwCompilerMemoryManagement_DestSourceType type, uint optionMask, string path, ref uint totalSteps, ref uint stepsDone)
            => Online(0x36) && Start(ref totalSteps, ref stepsDone) && LoadController(FilePath(type, path)) && SetState(SwCompilerPlcState.Stop) && Done(ref stepsDone);

        public static bool EraseOnController(uint optionMask, ref uint totalSteps, ref uint stepsDone)
        {
            if (!Online(0x29) || !Start(ref totalSteps, ref stepsDone)) return false;
            plc = new Side();
            values.Clear();
            forced.Clear();
            return SetState(SwCompilerPlcState.Undefined) && Done(ref stepsDone);
        }

        public static bool CreateControllerImage(uint optionMask, string path, ref uint totalSteps, ref uint stepsDone)
            => Online(0x28) && Start(ref totalSteps, ref stepsDone) && Write(path, Save(plc, values, "controller image, option mask " + optionMask)) && Done(ref stepsDone);

        /// <summary>Loads the image into the stand-in controller and copies it to the project side.</summary>
        public static bool ReadControllerImage(uint optionMask, string path, ref uint totalSteps, ref uint stepsDone)
            => Begin() && Start(ref totalSteps, ref stepsDone) && LoadController(path) && Upload() && Done(ref stepsDone);

        #endregion

        #region Helpers

        /// <summary>Clears the status list (true, so that expression-bodied members can start with it).</summary>
        private static bool Begin()
        {
            status.Clear();
            return true;
        }

        private static bool Reset()
        {
            Begin();
            project = new Side();
            compiled.Clear();
            errors.Clear();
            return true;
        }

        private static bool Fail(int id, params object[] args)
        {
            status.Add(Tuple.Create(id, Texts(args)));
            return false;
        }

        private static void AddError(int id, SwStatusMessageErrorLevel level, int line, uint section, params object[] args)
            => errors.Add(Tuple.Create(id, (int)level, line, (int)section, Texts(args)));

        /// <summary>Clears the status, checks the connection (else 42000001) and asks the timeout of that UMAS request.</summary>
        private static bool Online(int umasCode)
        {
            Begin();
            if (!connected) return Fail(NotConnected);
            int sec = 0, usec = 0;
            CompilerDelegate.RaiseUmasRequestTimeout(umasCode, ref sec, ref usec);
            return true;
        }

        private static bool SetState(SwCompilerPlcState newState)
        {
            state = newState;
            return true;
        }

        private static bool SetLink(params object[] settings)
        {
            Begin();
            link = Texts(settings);
            return true;
        }

        private static bool ReadBack(string key, ref byte[] buffer)
        {
            Begin();
            buffer = Bytes(project, key, 0);
            return true;
        }

        private static bool Upload()
        {
            project = Copy(plc);
            compiled = Snapshot(project);
            errors.Clear();
            return true;
        }

        private static bool Progress(params int[] percents)
        {
            foreach (int p in percents) CliCallbacks.RaiseUpdateProgressBar(0, p, -1);
            return true;
        }

        private static bool Start(ref uint totalSteps, ref uint stepsDone)
        {
            totalSteps = 2;
            stepsDone = 0;
            return Progress(0);
        }

        private static bool Done(ref uint stepsDone)
        {
            stepsDone = 2;
            return Progress(50, 100);
        }

        private static bool Keep(string key, params object[] v)
        {
            Begin();
            Put(key, v);
            return true;
        }

        private static void Put(string key, params object[] v) => project.Cfg[key] = Texts(v);

        private static string[] Texts(params object[] v) => v.Select(Str).ToArray();

        /// <summary>The buffer a callback gives, cut to the size it gives.</summary>
        private static byte[] Take(BufferHandler raise)
        {
            byte[] b = null;
            int n = 0;
            raise(ref b, ref n);
            return Cut(b, n);
        }

        private static bool Drop(Side s, string prefix)
        {
            foreach (var key in s.Cfg.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).ToList()) s.Cfg.Remove(key);
            return true;
        }

        /// <summary>The values of the entries "prefix.n", by n.</summary>
        private static List<string[]> Entries(Side s, string prefix) => s.Cfg.Where(e => e.Key.StartsWith(prefix, StringComparison.Ordinal))
            .OrderBy(e => uint.Parse(e.Key.Substring(prefix.Length), Inv)).Select(e => e.Value).ToList();

        /// <summary>Removes the module of that reference at oldAddress (when given), inserts the module at newAddress (when given).</summary>
        private static bool MoveModule(string reference, uint oldAddress, uint newAddress, string[] added)
        {
            Begin();
            var modules = Entries(project, "Module.");
            if (reference != null)
            {
                if (oldAddress < 1 || oldAddress > modules.Count || modules[(int)oldAddress - 1][0] != reference) return false;
                added = modules[(int)oldAddress - 1];
                modules.RemoveAt((int)oldAddress - 1);
            }

            if (newAddress > 0) modules.Insert((int)Math.Min(newAddress - 1, modules.Count), added);
            Drop(project, "Module.");
            for (int i = 0; i < modules.Count; i++) project.Cfg["Module." + (i + 1)] = modules[i];
            return true;
        }

        private static string Get(Side s, string key, int i) => s.Cfg.TryGetValue(key, out var v) && i < v.Length ? v[i] : string.Empty;

        private static uint Num(Side s, string key, int i) => uint.TryParse(Get(s, key, i), NumberStyles.Integer, Inv, out var n) ? n : 0;

        private static byte[] Bytes(Side s, string key, int i) => Convert.FromBase64String(Get(s, key, i));

        private static byte[] Cut(byte[] b, int size) => b == null ? new byte[0] : b.Take(Math.Max(0, Math.Min(size, b.Length))).ToArray();

        private static T[] Pad<T>(T[] a, int n)
        {
            var r = new T[n];
            if (a != null) Array.Copy(a, r, Math.Min(n, a.Length));
            return r;
        }

        private static byte[] Ascii(string s, int n) => Pad(Encoding.ASCII.GetBytes(s ?? string.Empty), n);

        private static byte[] Pack<T>(T value)
        {
            var bytes = new byte[Marshal.SizeOf(typeof(T))];
            IntPtr p = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.StructureToPtr(value, p, false);
                Marshal.Copy(p, bytes, 0, bytes.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }

            return bytes;
        }

        /// <summary>Text of a value: byte[] as Base64, other arrays as "\t"-prefixed escaped items, numbers invariant.</summary>
        private static string Str(object v)
        {
            if (v == null || v is string) return (string)v ?? string.Empty;
            if (v is byte[] b) return Convert.ToBase64String(b);
            if (v is System.Collections.IEnumerable e) return string.Concat(e.Cast<object>().Select(x => "\t" + Esc(Str(x))));
            return v is IFormattable f ? f.ToString(null, Inv) : v.ToString();
        }

        private static string[] Arr(string s) => s.Split('\t').Skip(1).Select(Unesc).ToArray();

        private static ushort HardwareId(string reference) => reference == Get(plc, "DefaultPlc", 0)
            ? (ushort)Num(plc, "DefaultPlc", 1) : (ushort)(reference ?? string.Empty).Aggregate(0, (h, c) => (h * 31 + c) & 0xFFFF);

        private static List<string> Lines(uint section)
        {
            Begin();
            if (project.Sec.TryGetValue(section, out var lines)) return lines;
            Fail(NoSection, section);
            return null;
        }

        /// <summary>Clears the status; true when the section has the 0-based line index, else 42000004 / 42000005 (1-based line).</summary>
        private static bool Exists(uint section, long index)
        {
            var lines = Lines(section);
            return lines != null && ((index >= 0 && index < lines.Count) || Fail(NoLine, index + 1, section));
        }

        private static bool Modified(uint index, uint section)
            => !compiled.TryGetValue(section, out var old) || index >= old.Count || old[(int)index] != project.Sec[section][(int)index];

        private static Dictionary<uint, List<string>> Snapshot(Side s) => s.Sec.ToDictionary(e => e.Key, e => e.Value.ToList());

        private static string Norm(string address) => "%" + (address ?? string.Empty).Trim().TrimStart('%').ToUpperInvariant();

        private static bool Known(string address)
            => scanList.Any(a => Norm(a) == Norm(address)) || values.ContainsKey(Norm(address)) || AddressRule.IsMatch(address ?? string.Empty);

        private static string Value(string address) => values.TryGetValue(Norm(address), out var v) ? v : "0";

        private static string AppData(bool askLogDir)
        {
            string folder = string.Empty;
            CompilerDelegate.RaiseAppDataDirectory(ref folder, askLogDir);
            return folder ?? string.Empty;
        }

        private static string FilePath(SwCompilerMemoryManagement_DestSourceType type, string path)
        {
            path = (path ?? string.Empty).TrimEnd('\\', '/');
            return path.Length == 0 ? Path.Combine(AppData(false), "ControllerBackup.txt")
                : type == SwCompilerMemoryManagement_DestSourceType.FOLDER_PATH ? Path.Combine(path, "ControllerBackup.txt") : path;
        }

        private static bool LoadController(string path)
        {
            string text = Read(path);
            if (text == null) return false;
            var memory = new Dictionary<string, string>();
            plc = Load(text, memory);
            values = memory;
            return true;
        }

        private static string Save(Side s, IDictionary<string, string> memory = null, string header = null)
        {
            var sb = new StringBuilder("# SoMachine Basic compiler stand-in\n");
            if (header != null) sb.Append("# ").Append(Esc(header)).Append('\n');
            foreach (var c in s.Cfg) sb.Append(Row("C", c.Key, c.Value));
            foreach (var x in s.Sec) sb.Append(Row("S", x.Key.ToString(Inv), x.Value));
            foreach (var v in memory ?? new Dictionary<string, string>()) sb.Append(Row("V", v.Key, new[] { v.Value }));
            return sb.ToString();
        }

        private static string Row(string kind, string key, IEnumerable<string> items) => kind + "\t" + Esc(key) + string.Concat(items.Select(i => "\t" + Esc(i))) + "\n";

        private static Side Load(string text, IDictionary<string, string> memory)
        {
            var s = new Side();
            foreach (var row in text.Split('\n'))
            {
                var f = row.TrimEnd('\r').Split('\t').Select(Unesc).ToArray();
                if (f.Length < 2) continue;
                if (f[0] == "C") s.Cfg[f[1]] = f.Skip(2).ToArray();
                else if (f[0] == "S") s.Sec[uint.Parse(f[1], Inv)] = f.Skip(2).ToList();
                else if (f[0] == "V" && memory != null) memory[f[1]] = f.Length > 2 ? f[2] : string.Empty;
            }

            return s;
        }

        private static Side Copy(Side s) => Load(Save(s), null);

        private static string Esc(string s) => (s ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unesc(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }

                sb.Append(c);
            }

            return sb.ToString();
        }

        private static bool Write(string path, string text)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, text);
                return true;
            }
            catch (Exception e) when (IoError(e))
            {
                return false;
            }
        }

        private static bool IoError(Exception e) => e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException;

        /// <summary>The file's text, or null with 42000008.</summary>
        private static string Read(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception e) when (IoError(e))
            {
                Fail(CannotRead, path);
                return null;
            }
        }

        #endregion
    }
}
