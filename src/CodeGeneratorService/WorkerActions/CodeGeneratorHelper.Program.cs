using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    /// <summary>
    /// Loads a project into the compiler: its configuration, then one section per POU in the order the program runs them.
    /// </summary>
    public partial class CodeGeneratorHelper
    {
        /// <summary>
        /// The lines the rising/falling edge translator numbers by line id.
        /// </summary>
        private static readonly string[] EdgeInstructions = { "RISING", "FALLING" };

        /// <summary>
        /// The IL program as it was last sent to the compiler, section by section.
        /// </summary>
        internal static IlCodeLogger DownloadedIlCode;

        internal static ActionResult OpenProject(ProjectDescriptor project, Version projectCatalogVersion)
        {
            var result = CreateNewProject();
            AddStep(result, SetCatalogVersion(projectCatalogVersion));
            AddStep(result, SetIl(project, null));
            return result;
        }

        internal static ActionResult SetIl(ProjectDescriptor project, AsyncResultWithProgress<object> progress)
        {
            var result = new ActionResult { Success = true };
            var software = project.SoftwareConfiguration;
            var plc = project.HardwareConfiguration.Plc;
            var eventPous = software.Subroutines.OfType<EventPou>().ToList();

            AddStep(result, SetCompatibilityLevel(project.ManagementLevel));
            AddStep(result, SetCpu(plc.Cpu, true));
            for (int i = 0; i < plc.Cartridges.Count; i++)
            {
                AddStep(result, SetCartridge(plc.Cartridges[i], (uint)(i + 1)));
            }

            for (int i = 0; i < plc.Extensions.Count; i++)
            {
                AddStep(result, AddExpansionModule(plc.Extensions[i], i));
                AddStep(result, SetDigitalOutputs(plc.Extensions[i].DigitalOutputs, false, i));
            }

            for (int i = 0; i < plc.Cpu.SerialLines.Count; i++)
            {
                AddStep(result, SetSerialLine(plc.Cpu.SerialLines[i], i + 1, false));
            }

            AddStep(result, SetDigitalInputs(plc.Cpu.DigitalInputs, eventPous, true));
            AddStep(result, SetDigitalOutputs(plc.Cpu.DigitalOutputs, true));
            AddStep(result, SetAnalogInputs(plc.Cpu.AnalogInputs));
            AddStep(result, SetAnalogOutputs(plc.Cpu.AnalogOutputs));
            AddStep(result, SetCpuBehavior(software.CpuBehavior, software.MastTask));
            AddStep(result, SetFastTask(software.FastTask));
            AddStep(result, SetMemoryAllocations(software));
            AddStep(result, SetMemoryAllocationConfigMask(software));
            foreach (var timer in software.Timers)
            {
                AddStep(result, SetTimer(timer));
            }

            AddStep(result, SetCounters(software.Counters, software.CountersMemoryAllocation));
            AddStep(result, SetConstantWords(software.ConstantWords, software.ConstantWordsMemoryAllocation));
            AddStep(result, SetRegisters(software.Registers, software.RegistersMemoryAllocation));
            AddStep(result, SetDrums(software.Drums, software.DrumsMemoryAllocation));
            AddStep(result, SetScheduleBlocks(software.ScheduleBlocks, software.SchsMemoryAllocation));
            AddStep(result, SetFastCounters(software.FastCounters));
            AddStep(result, SetHscs(software.HighSpeedCounters, eventPous));
            AddStep(result, SetPtos(software.PulseTrainOutputs));
            AddStep(result, SetPids(software.Pids));
            AddStep(result, SetMotionTaskTable(software.MotionTaskTables));
            if (plc.Cpu.EthernetIp != null)
            {
                AddStep(result, SetEthernetIp(plc.Cpu.EthernetIp));
            }

            if (plc.Cpu.ModbusMapping != null)
            {
                AddStep(result, SetModbusMapping(plc.Cpu.ModbusMapping));
            }

            if (project.DisplayConfiguration != null)
            {
                AddStep(result, SetDisplay(project.DisplayConfiguration));
            }

            AddStep(result, SetProtection(project.GlobalProperties.ApplicationProtection));
            AddStep(result, PrepareFbCollectionConfiguration(project, software.FunctionBlocks));
            AddStep(result, SetProgram(software, progress));
            return result;
        }

        /// <summary>
        /// One section per POU: the master task, END before the fast task when there is one, the fast task,
        /// the subroutines (event POUs included) and the user functions.
        /// </summary>
        private static ActionResult SetProgram(SoftwareConfiguration software, AsyncResultWithProgress<object> progress)
        {
            var result = new ActionResult { Success = true };
            _pouSectionsOrdering.Clear();
            _grafcetStepSections.Clear();
            _ilLadderSections.Clear();
            DownloadedIlCode = new IlCodeLogger(false);
            IlInstructionTranslatorManager.Instance.ClearContext();

            var pous = software.MastPous.Concat(software.FastPous).Concat(software.Subroutines).Concat(software.UserFunctionPous).ToList();
            for (int i = 0; i < pous.Count; i++)
            {
                var grafcet = pous[i] as GrafcetPou;
                if (grafcet != null)
                {
                    foreach (var step in grafcet.Steps)
                    {
                        int section = _pouSectionsOrdering.Count + 1;
                        AddStep(result, AddNewGrafcetStepPou(section - 1, step.Number));
                        _pouSectionsOrdering.Add(grafcet);
                        _grafcetStepSections[step.Id] = step;
                        DownloadedIlCode.OpenGrafcetSection(section, step.Number);
                        AddLines(result, step, section, step.RungEntities);
                        DownloadedIlCode.CloseSection();
                    }
                }
                else
                {
                    var pou = (IlLadderPou)pous[i];
                    var subroutine = pou as Subroutine;
                    var userFunction = pou as UserFunctionPou;
                    int section = _pouSectionsOrdering.Count + 1;
                    if (subroutine != null)
                    {
                        AddStep(result, AddNewILadderPou(section - 1, SwCompilerSectionType.USER_SL, SwCompilerSectionDisplay.SW_COMPIL_DISPLAY_IL, subroutine.Number));
                    }
                    else if (userFunction != null)
                    {
                        AddStep(result, AddNewILadderPou(section - 1, SwCompilerSectionType.USER_FN, SwCompilerSectionDisplay.SW_COMPIL_DISPLAY_IL, userFunction.PouIndex));
                    }
                    else
                    {
                        AddStep(result, AddNewILadderPou(section - 1, SwCompilerSectionType.USER_PROGRAM, SwCompilerSectionDisplay.SW_COMPIL_DISPLAY_IL));
                    }

                    _pouSectionsOrdering.Add(pou);
                    _ilLadderSections[pou.Id] = pou;
                    DownloadedIlCode.OpenIlSection(section);
                    int lineCount = AddLines(result, pou, section, pou.RungEntities);
                    if (i == software.MastPous.Count - 1 && software.FastPous.Any())
                    {
                        AddStep(result, InsertLine(section, lineCount, LastInstructionBeforeFastTask));
                        DownloadedIlCode.AddIlLine(LastInstructionBeforeFastTask);
                    }

                    DownloadedIlCode.CloseSection();
                }

                if (progress != null)
                {
                    progress.InvokeProgressChanged(new ProgressChangeEventArgs((i + 1) * 100 / pous.Count, ProgressMode.DETERMINATE, string.Empty, progress.AsyncState));
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts the lines of the rungs, translated, at the end of the section; an empty rung gets the default instruction.
        /// </summary>
        /// <returns>the number of lines of the section</returns>
        private static int AddLines(ActionResult result, IlLadderPou pou, int section, IEnumerable<RungEntity> rungs)
        {
            int line = 0;
            foreach (var rung in rungs)
            {
                var instructions = rung.InstructionLines.Any()
                    ? rung.InstructionLines.Select(l => EdgeInstructions.Contains(l.InstructionLine) ? l.Id.ToString() : l.InstructionLine)
                    : new[] { EmptyRungDefaultInstruction };
                foreach (var instruction in instructions)
                {
                    var translated = IlInstructionTranslatorManager.Instance.Translate(pou, instruction);
                    AddStep(result, InsertLine(section, line++, translated));
                    DownloadedIlCode.AddIlLine(translated);
                }
            }

            return line;
        }

        private static void AddStep(ActionResult result, ActionResult step)
        {
            result.Success = result.Success && step.Success;
            result.ExecutionMessages.AddRange(step.ExecutionMessages);
        }
    }
}
