namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers
{
   #region usings
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Runtime.InteropServices;
   using Common.CommonCore.UtilityServices;
   using Helpers;
   using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
   using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
   using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
   using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
   using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService.Contracts;
   using Microsoft.Practices.ServiceLocation;

   #endregion

   /// <summary>
   ///   Defines several converters useful for the product code generation.
   /// </summary>
   public static class ConversionHelper
   {
      #region Methods

      /// <summary>
      ///   Creates an address from two WORD.<br />
      ///   For example :<br />
      ///   In input, we have 192 168 2 1, we return 192.168.2.1
      /// </summary>
      /// <param name="value1">The value1.</param>
      /// <param name="value2">The value2.</param>
      /// <returns>The address</returns>
      public static string GetStringAddressFromWord(int value1, int value2)
      {
         int first = (value1 >> 8) & 0xFF;
         int second = value1 & 0xFF;
         int third = (value2 >> 8) & 0xFF;
         int fourth = value2 & 0xFF;
         return string.Format("{0}.{1}.{2}.{3}", first, second, third, fourth);
      }

      /// <summary>
      ///   Converts drum steps value to a table of int.
      /// </summary>
      public static int[] GetStepsValueForDrum(Drum drum)
      {
         if (drum == null)
         {
            throw new ArgumentOutOfRangeException("drum");
         }

         int[] stepsValue = new int[8];

         for (int i = 0; i < 8; i++)
         {
            int step = 0;
            for (int j = 0; j < drum.Bits.Count; ++j)
            {
               BitForDrum bit = drum.Bits[j];
               if (bit.Steps[i].Used)
               {
                  step = step | (1 << j);
               }
            }

            stepsValue[i] = step;
         }
         return stepsValue;
      }

      /// <summary>
      ///   Converts Time base enumeration representing TimerTimeBase into SwCompiler enum TimerTimeBase.
      /// </summary>
      public static SwCompilerTimerTimeBase TimerTimeBaseEnumToSwCompilerTimerTimeBase(this TimerTimeBaseEnum value)
      {
         switch (value)
         {
            case TimerTimeBaseEnum.TimerBaseTb100Ms:
               return SwCompilerTimerTimeBase.TimerBaseTb100Ms;
            case TimerTimeBaseEnum.TimerBaseTb10Ms:
               return SwCompilerTimerTimeBase.TimerBaseTb10Ms;
            case TimerTimeBaseEnum.TimerBaseTb1Ms:
               return SwCompilerTimerTimeBase.TimerBaseTb1Ms;
            case TimerTimeBaseEnum.TimerBaseTb1S:
               return SwCompilerTimerTimeBase.TimerBaseTb1S;
            case TimerTimeBaseEnum.TimerBaseTb1Min:
               return SwCompilerTimerTimeBase.TimerBaseTb1Min;
            default:
               throw new ArgumentOutOfRangeException("value");
         }
      }

      /// <summary>
      ///   Converts Time type enumeration representing TimerType into SwCompiler enum TimerType.
      /// </summary>
      public static SwCompilerTimerType TimerTypeEnumToSwCompilerTimerType(this TimerTypeEnum value)
      {
         switch (value)
         {
            case TimerTypeEnum.TimerTypeTon:
               return SwCompilerTimerType.TimerTypeTon;
            case TimerTypeEnum.TimerTypeTow:
               return SwCompilerTimerType.TimerTypeTow;
            case TimerTypeEnum.TimerTypePul:
               return SwCompilerTimerType.TimerTypePul;

            default:
               throw new ArgumentOutOfRangeException("value");
         }
      }

      /// <summary>
      ///   Transform the enum value to the corresponding enum value in the compilation Service
      /// </summary>
      /// <param name="value"> enum value in eclr </param>
      /// <returns> enum value in compilation service. </returns>
      public static SwCompilerModifOnlineMode OnlineModifProgressToSwCompilerModifOnlineMode(int value)
      {
         switch (value)
         {
            case 0:
               return SwCompilerModifOnlineMode.SwOnlineModificationNone;
            case 1:
               return SwCompilerModifOnlineMode.SwOnlineModificationC0;
            case 2:
               return SwCompilerModifOnlineMode.SwOnlineModificationC1;
            case 3:
               return SwCompilerModifOnlineMode.SwOnlineModificationC2;
            case 4:
               return SwCompilerModifOnlineMode.SwOnlineModificationC3;
            default:
               throw new ArgumentOutOfRangeException("value");
         }
      }

      /// <summary>
      ///   Converts RegisterType enumeration in SwCompilerRegisterType enumeration.
      /// </summary>
      /// <param name="value"> RegisterType value. </param>
      /// <returns> SwCompilerRegisterType equivalent value. </returns>
      public static SwCompilerRegisterType RegisterTypeEnumToSwCompilerRegisterType(RegisterTypeEnum value)
      {
         switch (value)
         {
            case RegisterTypeEnum.RetainRegister:
               return SwCompilerRegisterType.RetainRegister;
            case RegisterTypeEnum.UnretainRegister:
               return SwCompilerRegisterType.UnretainRegister;
            default:
               throw new ArgumentOutOfRangeException("value");
         }
      }

      /// <summary>
      /// Converts an int to an unsigned short.
      /// </summary>
      /// <param name="value">The source value.</param>
      /// <returns>The destination value as an u short.</returns>
      public static ushort ToUShort(this int value)
      {
         return BitConverter.ToUInt16(BitConverter.GetBytes(value), 0);
      }

      /// <summary>
      /// Converts an int to an unsigned int.
      /// </summary>
      /// <param name="value">The source value.</param>
      /// <returns>The destination value as an u int.</returns>
      public static uint ToUint(this int value)
      {
         return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
      }

      /// <summary>
      /// Converts a short to an unsigned int.
      /// </summary>
      /// <param name="value">The source value.</param>
      /// <returns>The destination value as an u int.</returns>
      public static uint ToUint(this short value)
      {
         return ToUint((int)value);
      }

      /// <summary>
      /// Converts a double to an unsigned int.
      /// </summary>
      /// <param name="value">The source value.</param>
      /// <returns>The destination value as an u int.</returns>
      public static uint ToUint(this double value)
      {
         return ToUint((float)value);
      }

      /// <summary>
      /// Converts a float to an unsigned int.
      /// </summary>
      /// <param name="value">The source value.</param>
      /// <returns>The destination value as an u int.</returns>
      public static uint ToUint(this float value)
      {
         return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
      }

      /// <summary>
      /// Converts an unsigned int to an unsigned int.
      /// </summary>
      /// <param name="value">The source value.</param>
      /// <returns>The destination value as an u int.</returns>
      public static uint ToUint(this uint value)
      {
         return value;
      }

      /// <summary>
      /// Convert BitForDrum list to a string array.
      /// </summary>
      /// <param name="bits">BitForDrum list.</param>
      /// <returns> String array </returns>
      public static string[] BitCollectionToStringArray(IEnumerable<BitForDrum> bits)
      {
         if (bits == null)
         {
            throw new ArgumentOutOfRangeException("bits");
         }

         return bits.Select(b => b.Outputs).ToArray();
      }

      /// <summary>
      /// Converts PtoType to Compilation Service SwCompilerPlsPwmType.
      /// </summary>
      /// <param name="type">Pto Type.</param>
      /// <param name="doubleWord"> Double Word boolean. </param>
      /// <returns>Compilation service type : SwCompilerPlsPwmType.</returns>
      public static SwCompilerPlsPwmType PtoTypeEnumToSwCompilerPlsPwmType(PtoTypeEnum type, bool doubleWord)
      {
         switch (type)
         {
            case PtoTypeEnum.Pwm:
               return SwCompilerPlsPwmType.PlsPwmTypePwm;
            case PtoTypeEnum.Pulse:
               return doubleWord ? SwCompilerPlsPwmType.PlsPwmTypeDoubleWordPulse : SwCompilerPlsPwmType.PlsPwmTypePulse;
            case PtoTypeEnum.FrequencyGenerator:
               return SwCompilerPlsPwmType.PlsPwmTypeFreqGenerator;
            default:
               throw new ArgumentOutOfRangeException("type");
         }
      }

      /// <summary>
      /// Converts serial line protocol to Compilation Service SwCompilerSerialLineProtocol.
      /// </summary>
      /// <param name="protocol">Protocol.</param>
      /// <param name="transmissionMode"> Transmission Mode. </param>
      /// <returns>Compilation service type : SwCompilerSerialLineProtocol.</returns>
      public static ushort SerialLineProtocolToUshort(Protocol protocol, TransmissionMode transmissionMode)
      {
         switch (protocol)
         {
            case Protocol.Modbus:
            case Protocol.Generic:
            case Protocol.Asci:
               switch (transmissionMode)
               {
                  case TransmissionMode.RTU:
                     return 3;
                  case TransmissionMode.ASCII:
                     return 4;
                  default:
                     throw new ArgumentOutOfRangeException("transmissionMode");
               }

            case Protocol.ModbusMaster:

               return 2;

            default:
               throw new ArgumentOutOfRangeException("transmissionMode");
         }
      }

      /// <summary>
      /// Convert parity to uint index for miu file.
      /// </summary>
      /// <param name="commParity">The <see cref="Parity"/>.</param>
      /// <returns> 1 when NONE, 3 when ODD, 2 when EVEN. </returns>
      public static uint ParityToUint(Parity commParity)
      {
         switch (commParity)
         {
            case Parity.NONE:
               return 1;

            case Parity.EVEN:
               return 2;

            case Parity.ODD:
               return 3;
            default:
               throw new ArgumentOutOfRangeException("commParity");
         }
      }

      /// <summary>
      /// Convert TopologyStopBit enum value to stopBit parameter for miu file.
      /// </summary>
      /// <param name="stopBit">TopologyStopBit value.</param>
      /// <returns>a uint value with appropriate topology value.</returns>
      public static uint StopBitToUInt(StopBits stopBit)
      {
         switch (stopBit)
         {
            case StopBits._1:
               return 1;

            case StopBits._2:
               return 2;

            default:
               throw new ArgumentOutOfRangeException("stopBit");
         }
      }

      /// <summary>
      /// Convert TopologyDataBit enum value to dataBit parameter for miu file.
      /// </summary>
      /// <param name="dataBit">TopologyDataBit value</param>
      /// <returns>a uint value with appropriate topology value.</returns>
      public static uint DataBitToUInt(DataBits dataBit)
      {
         switch (dataBit)
         {
            case DataBits._7:
               return 7;

            case DataBits._8:
               return 8;

            default:
               throw new ArgumentOutOfRangeException("dataBit");
         }
      }

      /// <summary>
      /// Converts baud rate to uint for miu file.
      /// </summary>
      /// <param name="baudRate">The baud rate.</param>
      /// <returns>The baud rate value, from 1200 to 115200.</returns>
      public static uint BaudRateToUint(Baud baudRate)
      {
         switch (baudRate)
         {
            case Baud.BR1200:
               return 1200;

            case Baud.BR2400:
               return 2400;

            case Baud.BR4800:
               return 4800;

            case Baud.BR9600:
               return 9600;

            case Baud.BR19200:
               return 19200;

            case Baud.BR38400:
               return 38400;

            case Baud.BR57600:
               return 57600;

            case Baud.BR115200:
               return 115200;
            default:
               throw new ArgumentOutOfRangeException("baudRate");
         }
      }

      /// <summary>
      /// Converts PtoTimeBase enumeration into SwCompilerPlsPwmTimeBase enumeration.
      /// </summary>
      /// <param name="timeBase"> The time base of the generator. </param>
      /// <returns> corresponding SwCompilerPlsPwmTimeBase representation of the generator. </returns>
      public static SwCompilerPlsPwmTimeBase PtoTimeBaseEnumToSwCompilerPlsPwmTimeBase(PtoTimeBaseEnum timeBase)
      {
         switch (timeBase)
         {
            case PtoTimeBaseEnum.PlsPwmTimeBase100Ms:
               return SwCompilerPlsPwmTimeBase.PlsPwmTimeBase100Ms;
            case PtoTimeBaseEnum.PlsPwmTimeBase10Ms:
               return SwCompilerPlsPwmTimeBase.PlsPwmTimeBase10Ms;
            case PtoTimeBaseEnum.PlsPwmTimeBase1Ms:
               return SwCompilerPlsPwmTimeBase.PlsPwmTimeBase1Ms;
            case PtoTimeBaseEnum.PlsPwmTimeBase20Us:
               return SwCompilerPlsPwmTimeBase.PlsPwmTimeBase20Us;
            default:
               throw new ArgumentOutOfRangeException("timeBase");
         }
      }

      /// <summary>
      /// Converts a QuestionResponses enum in an int deconding MBS_YES_NO, MBS_OK_CANCEL ,MBS_RETRY_CANCEL,
      /// MBS_OK.
      /// </summary>
      /// <param name="response">The response.</param>
      /// <param name="btnCode">The current dialog box type</param>
      /// <returns>The response with the adequate Ok mapping.</returns>
      public static int QuestionResponseToInt(QuestionResponses response, int btnCode)
      {
         DialogBoxId returnedValue = DialogBoxId.NONE;

         switch (btnCode)
         {
            // MBS_OK_CANCEL
            case 0:
            if (response == QuestionResponses.Yes)
            {
               returnedValue = DialogBoxId.IDOK;
            }
            else if (response == QuestionResponses.Cancel)
            {
               returnedValue = DialogBoxId.IDCANCEL;
            }
            break;

            // MBS_YES_NO
            case 1:
            if (response == QuestionResponses.Yes)
            {
               returnedValue = DialogBoxId.IDYES;
            }
            else if (response == QuestionResponses.No)
            {
               returnedValue = DialogBoxId.IDNO;
            }
            break;

            // MBS_RETRY_CANCEL
            case 2:
            if (response == QuestionResponses.Yes)
            {
               returnedValue = DialogBoxId.IDRETRY;
            }
            else if (response == QuestionResponses.No)
            {
               returnedValue = DialogBoxId.IDCANCEL;
            }
            break;

            // MBS_OK
            case 3:
            if (response == QuestionResponses.Yes)
            {
               returnedValue = DialogBoxId.IDOK;
            }
            break;
         }

         return (int)returnedValue;
      }

      /// <summary>
      /// Converts an int info level in InformationLevel.
      /// </summary>
      /// <param name="infoLevel">The information level.</param>
      /// <returns>0 Error, 1 Warning, 3 Information, otherwise OK.</returns>
      public static InformationLevel IntToInformationLevel(int infoLevel)
      {
         switch (infoLevel)
         {
            case 0: // error
            return InformationLevel.Error;

            case 1: // Warning
            return InformationLevel.Warning;

            case 3: // Information
            return InformationLevel.Information;

            default:
            return InformationLevel.OK;
         }
      }

      /// <summary>
      /// Converts an int btnCode in QuestionResponse.
      /// </summary>
      /// <param name="btnCode">The message btn code.</param>
      /// <returns>0 Ok and Cancel, 1 and 2 Yes and No, 3 Yes, otherwise NONE.</returns>
      public static QuestionResponses IntToQuestionResponse(int btnCode)
      {
         switch (btnCode)
         {
            // MBS_OK_CANCEL
            case 0:
            return QuestionResponses.OkCancel;

            // MBS_YES_NO
            case 1:
            return QuestionResponses.YesNo;

            // MBS_RETRY_CANCEL
            case 2:
            return QuestionResponses.YesNo;

            // MBS_OK
            case 3:
            return QuestionResponses.Yes;

            default:
            return QuestionResponses.None;
         }
      }

      /// <summary>
      /// Converts the Hsc enum value in a the hsc type for the compilation service.
      /// </summary>
      /// <param name="type">The HSC enum value.</param>
      /// <returns>The values between 0 and 14 corresponding to the type but in terms of compilation service.</returns>
      public static SwCompilerHighSpeedCounterType HscTypeEnumToSwCompilerHighSpeedCounterType(HscTypeEnum type)
      {
         switch (type)
         {
            // Disabled
            case HscTypeEnum.Disabled:
            return SwCompilerHighSpeedCounterType.HscDisabled;

            // A/B
            case HscTypeEnum.AB:
            return SwCompilerHighSpeedCounterType.HscAb;

            // A/B 4X
            case HscTypeEnum.AB4X:
            return SwCompilerHighSpeedCounterType.HscAb4X;

            // Pulse A & B
            case HscTypeEnum.PulseAB:
            return SwCompilerHighSpeedCounterType.HscPulseAB;

            // CW/CCW
            case HscTypeEnum.CWCCW:
            return SwCompilerHighSpeedCounterType.HscCwCcw;

            // Non-Retriggerable Single Phase
            case HscTypeEnum.NonRetriggerableSinglePhase:
            return SwCompilerHighSpeedCounterType.HscNonRetriggerableSinglePhase;

            // CW/CCW with Reset
            case HscTypeEnum.CWCCWWithReset:
            return SwCompilerHighSpeedCounterType.HscCwCcwWithReset;

            // CW/CCW with Enable
            case HscTypeEnum.CWCCWWithEnable:
            return SwCompilerHighSpeedCounterType.HscCwCcwWithEnable;

            // A/B with Enable
            case HscTypeEnum.ABWithEnable:
            return SwCompilerHighSpeedCounterType.HscAbWithEnable;

            // Pulse with Direction
            case HscTypeEnum.PulseWithDirection:
            return SwCompilerHighSpeedCounterType.HscNonQuadratureWithDirection;

            // Pulse with Direction and Reset
            case HscTypeEnum.PulseWithDirectionAndReset:
            return SwCompilerHighSpeedCounterType.HscNonQuadratureWithDirectionAndReset;

            // Non-Quadrature with Enable
            case HscTypeEnum.NonQuadratureWithEnable:
            return SwCompilerHighSpeedCounterType.HscNonQuadratureWithEnable;

            // Gray Code
            case HscTypeEnum.GrayCode:
            return SwCompilerHighSpeedCounterType.HscGrayCode;

            // Retriggerable Single Phase
            case HscTypeEnum.RetriggerableSinglePhase:
            return SwCompilerHighSpeedCounterType.HscRetriggerableSinglePhase;

            // Sync/Dir
            case HscTypeEnum.SyncDir:
            return SwCompilerHighSpeedCounterType.HscSyncDir;
            default:
            throw new ArgumentOutOfRangeException("type");
         }
      }

      /// <summary>
      /// Tests if the hsc corresponding to the hscNumber have the interrupt activated
      /// with the interrupt preset feature.
      /// </summary>
      /// <param name="hscNumber">the hsc number.</param>
      /// <param name="dedicatedInputs">the underlying dedicated inputs.</param>
      /// <returns>True, if it has been activated, false else.</returns>
      public static bool IsHscPresetInputSelected(
         int hscNumber,
         System.Collections.ObjectModel.ObservableCollection<DedicatedInput> dedicatedInputs)
      {
         if (dedicatedInputs == null)
         {
            throw new ArgumentOutOfRangeException("dedicatedInputs");
         }

         switch (hscNumber)
         {
            case (int)SwCompilerHighSpeedCounterId.HscPd0:
            return dedicatedInputs[2].Activated;

            case (int)SwCompilerHighSpeedCounterId.HscPd1:
            return dedicatedInputs[1].Activated;

            case (int)SwCompilerHighSpeedCounterId.HscPd2:
            case (int)SwCompilerHighSpeedCounterId.HscPd3:
            return false;

            default:
            throw new ArgumentOutOfRangeException("dedicatedInputs");
         }
      }

      /// <summary>
      /// Tests if the hsc corresponding to the hscNumber have the interrupt activated
      /// with the catch feature.
      /// </summary>
      /// <param name="hscNumber">the hsc number.</param>
      /// <param name="dedicatedInputs">the underlying dedicated inputs.</param>
      /// <returns>True, if it has been activated, false else.</returns>
      public static bool IsHscCatchInputSelected(
         int hscNumber,
         System.Collections.ObjectModel.ObservableCollection<DedicatedInput> dedicatedInputs)
      {
         if (dedicatedInputs == null)
         {
            throw new ArgumentOutOfRangeException("dedicatedInputs");
         }

         switch (hscNumber)
         {
            case (int)SwCompilerHighSpeedCounterId.HscPd0:
            return dedicatedInputs[3].Activated;

            case (int)SwCompilerHighSpeedCounterId.HscPd1:
            return dedicatedInputs[0].Activated;

            case (int)SwCompilerHighSpeedCounterId.HscPd2:
            case (int)SwCompilerHighSpeedCounterId.HscPd3:
            return false;

            default:
            throw new ArgumentOutOfRangeException("dedicatedInputs");
         }
      }

      /// <summary>
      /// Transforms a list of reflexOutput into a int denoting the less than s0 configuration.
      /// </summary>
      /// <param name="reflexOutputs">The reflex outputs list.</param>
      /// <returns>An integer representing the less than s0 configuration.</returns>
      public static SwCompilerHighSpeedCounterReflexOutput HscLessThanS0ToSwCompilerHighSpeedCounterReflexOutput(System.Collections.ObjectModel.ObservableCollection<ReflexOutput> reflexOutputs)
      {
         if (reflexOutputs == null)
         {
            throw new ArgumentOutOfRangeException("reflexOutputs");
         }

         int lessThanS0 = reflexOutputs.Aggregate(
            0, 
            (current, reflexOutput) => current | (reflexOutput.LessThanS0 ? 1 << (int)reflexOutput.Index : 0)); 

         switch (lessThanS0)
         {
            case 0:
            return SwCompilerHighSpeedCounterReflexOutput.HscRefNone;
            case 1:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef1;
            case 2:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef2;
            case 3:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef1Ref2;
            default:
            throw new ArgumentOutOfRangeException("reflexOutputs");
         }
      }

      /// <summary>
      /// Transforms a list of reflexOutput into a int denoting the greater or equal than s0 configuration.
      /// </summary>
      /// <param name="reflexOutputs">The reflex outputs list.</param>
      /// <returns>An integer representing the greater or equal than s0 configuration.</returns>
      public static SwCompilerHighSpeedCounterReflexOutput HscGreaterOrEqualThanS0ToSwCompilerHighSpeedCounterReflexOutput(System.Collections.ObjectModel.ObservableCollection<ReflexOutput> reflexOutputs)
      {
         if (reflexOutputs == null)
         {
            throw new ArgumentOutOfRangeException("reflexOutputs");
         }

         int greaterOrEqualThanS0 = reflexOutputs.Aggregate(
            0,
            (current, reflexOutput) => current | (reflexOutput.GreaterOrEqualThanS0 ? 1 << (int)reflexOutput.Index : 0));

         switch (greaterOrEqualThanS0)
         {
            case 0:
            return SwCompilerHighSpeedCounterReflexOutput.HscRefNone;
            case 1:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef1;
            case 2:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef2;
            case 3:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef1Ref2;
            default:
            throw new ArgumentOutOfRangeException("reflexOutputs");
         }
      }

      /// <summary>
      /// Transforms a list of reflexOutput into a int denoting the greater or equal than s1 configuration.
      /// </summary>
      /// <param name="reflexOutputs">The reflex outputs list.</param>
      /// <returns>An integer representing the greater or equal than s1 configuration.</returns>
      public static SwCompilerHighSpeedCounterReflexOutput HscGreaterOrEqualThanS1ToSwCompilerHighSpeedCounterReflexOutput(System.Collections.ObjectModel.ObservableCollection<ReflexOutput> reflexOutputs)
      {
         if (reflexOutputs == null)
         {
            throw new ArgumentOutOfRangeException("reflexOutputs");
         }

         int greaterOrEqualThanS1 = reflexOutputs.Aggregate(
            0,
            (current, reflexOutput) => current | (reflexOutput.GreaterOrEqualThanS1 ? 1 << (int)reflexOutput.Index : 0));

         switch (greaterOrEqualThanS1)
         {
            case 0:
            return SwCompilerHighSpeedCounterReflexOutput.HscRefNone;
            case 1:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef1;
            case 2:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef2;
            case 3:
            return SwCompilerHighSpeedCounterReflexOutput.HscRef1Ref2;
            default:
            throw new ArgumentOutOfRangeException("reflexOutputs");
         }
      }

      /// <summary>
      /// Converts the hsc trigger in a value between 0 and 3, given its corresponding enum value.
      /// </summary>
      /// <param name="thresholdType">The enum value.</param>
      /// <returns>A value between 0 and 3 corresponding to the enum value.</returns>
      public static SwCompilerHighSpeedCounterTrigger HscTriggerEnumToSwCompilerHighSpeedCounterTrigger(TriggerEventTypeEnum thresholdType)
      {
         switch (thresholdType)
         {
            case TriggerEventTypeEnum.Disabled:
            return SwCompilerHighSpeedCounterTrigger.HscTriggerDisabled;

            case TriggerEventTypeEnum.RisingEdge:
            return SwCompilerHighSpeedCounterTrigger.HscTriggerRisingEdge;
            
            case TriggerEventTypeEnum.FallingEdge:
            return SwCompilerHighSpeedCounterTrigger.HscTriggerFallingEdge;
            
            case TriggerEventTypeEnum.BothEdge:
            return SwCompilerHighSpeedCounterTrigger.HscTriggerBothEdges;
            
            default:
            throw new ArgumentOutOfRangeException("thresholdType");
         }
      }

      /// <summary>
      /// Converts the hsc time window in a value between 0 and 1, assuming a corresponding
      /// enum value is given.
      /// </summary>
      /// <param name="timeWindow">The enum value.</param>
      /// <returns>A value between 0 and 1 corresponding to the enum value.</returns>
      public static SwCompilerHighSpeedCounterTimeWindow HscTimeWindowEnumToSwCompilerHighSpeedCounterTimeWindow(HscTimeWindowEnum timeWindow)
      {
         switch (timeWindow)
         {
            case HscTimeWindowEnum.FiveHundredKiloHertz:
            return SwCompilerHighSpeedCounterTimeWindow.HscTimeWindow500Khz;

            case HscTimeWindowEnum.FiveKiloHertz:
            return SwCompilerHighSpeedCounterTimeWindow.HscTimeWindow5Khz;

            default:
            throw new ArgumentOutOfRangeException("timeWindow");
         }
      }

      #region Limit

      /// <summary>
      /// Converts a string array of object values with dedicated string representation in format simple array : string; object id and into array a  dictionary 
      /// array key : objectId value : objectvalue.
      /// </summary>
      /// <param name="listOfObjectsValues">the string array of objects values.</param>
      /// <returns>array a  dictionary 
      /// array key : objectId value : objectvalue.</returns>
      public static Dictionary<string, string> StringArrayToObjectValues(string[] listOfObjectsValues)
      {
         if (listOfObjectsValues == null)
         {
            throw new ArgumentOutOfRangeException("listOfObjectsValues");
         }

         Dictionary<string, string> cleanedDictionary = new Dictionary<string, string>();

         foreach (string objectValue in listOfObjectsValues)
         {
            string[] fields = objectValue.Split(';');

            if ((fields.Length > 1) && (!string.IsNullOrEmpty(fields[0])) && (!cleanedDictionary.ContainsKey(fields[0])) && (!string.IsNullOrEmpty(fields[1])))
            {
               if (fields.Length > 2)
               {
                  cleanedDictionary.Add(fields[0], fields[1] + ";" + fields[2]);
               }
               else
               {
                  cleanedDictionary.Add(fields[0], fields[1]);
               }
            }
         }

         return cleanedDictionary;
      }

      #endregion Limit

      /// <summary>
      /// Converts a SwCompilerPlcState to its enum representation
      /// </summary>
      /// <param name="state">The State of the PLC.</param>
      /// <returns>A PlcStates enum value.</returns>
      public static PlcStates SwCompilerPlcStateToPlcStates(SwCompilerPlcState state)
      {
         switch (state)
         {
            case SwCompilerPlcState.Stop:
            return PlcStates.Stop;

            case SwCompilerPlcState.Halt:
            return PlcStates.Halt;

            case SwCompilerPlcState.Run:
            return PlcStates.Run;

            case SwCompilerPlcState.Undefined:
            return PlcStates.Undefined;

            case SwCompilerPlcState.Unknown:
            return PlcStates.Unknown;

            case SwCompilerPlcState.Abnormal:
            return PlcStates.Abnormal;

            case SwCompilerPlcState.Invalid:
            return PlcStates.Invalid;

            case SwCompilerPlcState.Incompatible:
            return PlcStates.Incompatible;

            case SwCompilerPlcState.WaitingForWakeup:
            return PlcStates.WakingUp;

            default:
            throw new ArgumentOutOfRangeException("state");
         }
      }

      /// <summary>
      /// Used to build a byte for Schedule blocks day of the week.
      /// </summary>
      /// <param name="scheduleBlock">The schedule block</param>
      /// <returns>a byte containing environment daily settings.</returns>
      public static uint ScheduleBlockDaysOfTheWeekMaskBuilder(ScheduleBlock scheduleBlock)
      {
         uint result = 0;

         if (scheduleBlock == null)
         {
            throw new ArgumentOutOfRangeException("scheduleBlock");
         }

         if (scheduleBlock.Monday)
         {
            ++result;
         }

         if (scheduleBlock.Tuesday)
         {
            result += 2;
         }

         if (scheduleBlock.Wednesday)
         {
            result += 4;
         }

         if (scheduleBlock.Thursday)
         {
            result += 8;
         }

         if (scheduleBlock.Friday)
         {
            result += 16;
         }
         
         if (scheduleBlock.Saturday)
         {
            result += 32;
         }
         
         if (scheduleBlock.Sunday)
         {
            result += 64;
         }

         return result;
      }

      /// <summary>
      /// Builds a mask indicating 3 ms filtering activation for inputs.
      /// </summary>
      /// <param name="inputs">The digital inputs.</param>
      /// <param name="startPos">The start position.</param>
      /// <param name="end">The end position.</param>
      /// <returns>A mask one bit per digital input, if 1 this input is filtered of 3ms.</returns>
      public static uint Create3MsMask(IEnumerable<DiscretInput> inputs, int startPos, int end)
      {
         uint filtering = 0;

         for (; startPos < inputs.Count() && startPos <= end; ++startPos)
         {
            if (inputs.ElementAt(startPos).Filtering == Filterings.RapidFiltering)
            {
               if (startPos < 32)
               {
                  filtering += ConversionHelper.ToUint(1 << startPos);
               }
               else
               {
                  filtering += ConversionHelper.ToUint(1 << (startPos - 32));
               }
            }
         }

         return filtering;
      }

      /// <summary>
      /// Builds a mask indicating 12 ms filtering activation for inputs.
      /// </summary>
      /// <param name="inputs">The digital inputs.</param>
      /// <param name="startPos">The start position.</param>
      /// <param name="end">The end position.</param>
      /// <returns>A mask one bit per digital input, if 1 this input is filtered of 12ms.</returns>
      public static uint Create12MsMask(IEnumerable<DiscretInput> inputs, int startPos, int end)
      {
         uint filtering = 0;

         for (; startPos < inputs.Count() && startPos <= end; ++startPos)
         {
            if (inputs.ElementAt(startPos).Filtering == Filterings.NormalFiltering)
            {
               if (startPos < 32)
               {
                  filtering += ConversionHelper.ToUint(1 << startPos);
               }
               else
               {
                  filtering += ConversionHelper.ToUint(1 << (startPos - 32));
               }
            }
         }

         return filtering;
      }

      /// <summary>
      /// Builds a mask indicating which inputs are latched.
      /// </summary>
      /// <param name="inputs">The digital inputs.</param>
      /// <returns>A mask one bit per digital inputs, if 1, this input is latched.</returns>
      public static uint CreateDigitalInputLatchMask(IEnumerable<DiscretInput> inputs)
      {
         int index = 0;
         uint latched = 0;

         for (; index < inputs.Count(); ++index)
         {
            if (inputs.ElementAt(index).Latched)
            {
               latched += ConversionHelper.ToUint(1 << index);
            }
         }

         return latched;
      }

      /// <summary>
      /// Converts TriggerEventTypeEnum into SwCompilerBaseDigitalInputTrigger.
      /// </summary>
      /// <param name="deactivation">The TriggerEvent Type enum.</param>
      /// <returns>The equivalent SwCompilerBaseDigitalInputTrigger representation.</returns>
      public static SwCompilerBaseDigitalInputTrigger TriggerEventTypeEnumToSwCompilerBaseDigitalInputTrigger(this TriggerEventTypeEnum deactivation)
      {
         switch (deactivation)
         {
            case TriggerEventTypeEnum.Disabled:
            return SwCompilerBaseDigitalInputTrigger.None;

            case TriggerEventTypeEnum.RisingEdge:
            return SwCompilerBaseDigitalInputTrigger.RisingEdge;

            case TriggerEventTypeEnum.BothEdge:
            return SwCompilerBaseDigitalInputTrigger.BothEdge;

            case TriggerEventTypeEnum.FallingEdge:
            return SwCompilerBaseDigitalInputTrigger.FallingEdge;

            default:
            throw new ArgumentOutOfRangeException("deactivation");
         }
      }

      /// <summary>
      /// Converts a subroutine name in subroutine number.
      /// </summary>
      /// <param name="subroutineName">The subroutine name.</param>
      /// <param name="subroutines">the subroutines from which we would like to extract the number.</param>
      /// <returns>the subroutine number corresponding to name given. If zero, it denotes
      /// that the subroutine does not exist anymore in the list.</returns>
      public static uint SubroutineNameToNumber(this string subroutineName, IEnumerable<Subroutine> subroutines)
      {
         Subroutine subroutine = subroutines.FirstOrDefault(s => s.Name == subroutineName);

         if (subroutine != null)
         {
            return ConversionHelper.ToUint(subroutine.Number);
         }

         return 0;
      }

      /// <summary>
      /// Converts a FastCounter enum in a Compilation Service SwCompilerFastCounterType enum.
      /// </summary>
      /// <param name="configured">The enum value.</param>
      /// <param name="doubleWord">if we manage a double word.</param>
      /// <returns>the corresponding SwCompilerFastCounterType.</returns>
      public static SwCompilerFastCounterType ToSwCompilerFastCounterType(this FastCounterConfigurationEnum configured, bool doubleWord)
      {
         switch (configured)
         {
            case FastCounterConfigurationEnum.NonCounting:
            return SwCompilerFastCounterType.FcNonCounting;

            case FastCounterConfigurationEnum.Counting:
            return doubleWord ? SwCompilerFastCounterType.FcDoubleWordCounting : SwCompilerFastCounterType.FcCounting;

            case FastCounterConfigurationEnum.ExpandedCounting:
            return doubleWord ? SwCompilerFastCounterType.FcDoubleWordExpandedCounting : SwCompilerFastCounterType.FcExpandedCounting;
            
            default:
            throw new ArgumentOutOfRangeException("configured");
         }
      }

      /// <summary>
      /// Converts a IpAllocationModes enum to a SwCompilerEthernetIpConfiguration enum.
      /// </summary>
      /// <param name="ipAllocationMode">The enum value.</param>
      /// <returns>A SwCompilerEthernetIpConfiguration enum corresponding value.</returns>
      public static SwCompilerEthernetIpConfiguration ToSwCompilerEthernetIpConfiguration(IpAllocationModes ipAllocationMode)
      {
         switch (ipAllocationMode)
         {
            case IpAllocationModes.BootP:
            return SwCompilerEthernetIpConfiguration.EthernetIpBootP;

            case IpAllocationModes.DHCP:
            return SwCompilerEthernetIpConfiguration.EthernetIpDhcp;

            case IpAllocationModes.StaticIP:
            return SwCompilerEthernetIpConfiguration.EthernetIpFied;

            default:
            throw new ArgumentOutOfRangeException("ipAllocationMode");
         }
      }

      /// <summary>
      /// Converts the given int in its bcd representation.
      /// </summary>
      /// <param name="val">The number to convert only 4 digits values. between 0 and 9999.</param>
      /// <returns>The number in BCD representation like 0x1234</returns>
      public static int ToBcd(int val)
      {
         if (val > 9999 || val < 0)
         {
            throw new ArgumentOutOfRangeException("val");
         }

         int bcd = ((val / 1000) << 4);
         val -= 1000 * (val / 1000);

         bcd += (val / 100);
         val -= 100 * (val / 100);
         bcd <<= 4;

         bcd += val / 10;
         val -= 10 * (val / 10);
         bcd <<= 4;

         bcd += val;
         return bcd;
      }

      /// <summary>
      /// Return the two first BCD digits of a four digits BCD int.
      /// </summary>
      /// <param name="intToFindFirst">The int to convert.</param>
      /// <returns>The two first digits decimal value.</returns>
      public static int ReturnTwoFirstDigits(int intToFindFirst)
      {
         intToFindFirst = ToBcd(intToFindFirst);
         intToFindFirst = (intToFindFirst & 0xFF) << 8;
         return intToFindFirst;
      }

      /// <summary>
      /// Return the two last BCD digits of a four digits BCD int.
      /// </summary>
      /// <param name="intToFindLAst">The int to convert.</param>
      /// <returns>The two last digits in decimal value.</returns>
      public static int ReturnTwoLastDigits(int intToFindLAst)
      {
         intToFindLAst = ToBcd(intToFindLAst);
         intToFindLAst &= 0xFF;
         return intToFindLAst;
      }

      /// <summary>
      /// Cconverts a BCD int to a decimal int.
      /// </summary>
      /// <param name="bcd">The BCD int to convert.</param>
      /// <returns>The int in decimal form.</returns>
      public static int Bcd2Int(int bcd)
      {
         int decimalValue = bcd & 0xF;
         bcd >>= 4;
         decimalValue += 10 * (bcd & 0xF);
         bcd >>= 4;
         decimalValue += 100 * (bcd & 0xF);
         bcd >>= 4;
         decimalValue += 1000 * (bcd & 0xF);
         return decimalValue;
      }

      /// <summary>
      /// Converts an int to a boolean.
      /// </summary>
      /// <param name="word">The boolean in int.</param>
      /// <param name="bitNumber">The bit number to retrieve</param>
      /// <returns>True if the bit is not equal to zero, false else.</returns>
      public static bool GetBitFromWord(int word, int bitNumber)
      {
         return (word & (1 << bitNumber)) != 0;
      }

      /// <summary>
      /// Converts two first digits of an int in an int.
      /// </summary>
      /// <param name="intToFindFirst">The int to convert.</param>
      /// <returns>The two first digits as an int.</returns>
      public static int ReturnTwoFirstDigitsToInt(int intToFindFirst)
      {
         intToFindFirst = Bcd2Int((intToFindFirst & 0xFF00) >> 8);
         return intToFindFirst;
      }

      /// <summary>
      /// Cconverts the two last digits of an int in an int.
      /// </summary>
      /// <param name="intToFindLAst">The int to convert.</param>
      /// <returns>The two last digits as an int.</returns>
      public static int ReturnTwoLastDigitsToInt(int intToFindLAst)
      {
         intToFindLAst = Bcd2Int(intToFindLAst & 0xFF);
         return intToFindLAst;
      }

      /// <summary>
      /// Returns the corresponding compiler run mode.
      /// </summary>
      /// <param name="startingMode">The selected start up mode.</param>
      /// <returns>The compiler run state asked.</returns>
      public static SwCompilerRunMode ToSwCompilerRunMode(this StartingModes startingMode)
      {
         switch (startingMode)
         {
            case StartingModes.PersistMode:
            return SwCompilerRunMode.Persist;

            case StartingModes.ColdMode:
            return SwCompilerRunMode.Cold;

            case StartingModes.WarmMode:
            return SwCompilerRunMode.Warm;

            case StartingModes.HaltAllMode:
            return SwCompilerRunMode.Halt;

            default:
            throw new ArgumentOutOfRangeException("startingMode");
         }
      }

      /// <summary>
      /// Gets a value from the corresponding enum.
      /// </summary>
      /// <param name="type">The PID type</param>
      /// <returns>0 For manual, 1 for auto, 2 for hand and 3 for Program</returns>
      public static SwCompilerPidOperationMode ToOperationModeEnum(PidTypeEnum type)
      {
         switch (type)
         {
            case PidTypeEnum.Manual:
            return SwCompilerPidOperationMode.Manual;
            
            case PidTypeEnum.Auto:
            return SwCompilerPidOperationMode.Auto;
            
            case PidTypeEnum.Hand:
            return SwCompilerPidOperationMode.Hand;
            
            case PidTypeEnum.Program:
            return SwCompilerPidOperationMode.Program;
            
            default:
            throw new ArgumentOutOfRangeException("type");
         }
      }

      /// <summary>
      /// Converts a pid corrector type to string.
      /// </summary>
      /// <param name="correctorType">The corrector type.</param>
      /// <param name="type">The pid type.</param>
      /// <returns>A string representation of the corrector type.</returns>
      public static string CorrectorTypeToString(this PidCorrectorTypeEnum correctorType, PidTypeEnum type)
      {
         if (type == PidTypeEnum.Manual || type == PidTypeEnum.Auto)
         {
            switch (correctorType)
            {
               case PidCorrectorTypeEnum.Pid:
               return "PID";
               
               case PidCorrectorTypeEnum.Pi:
               return "PI";
               
               default:
               throw new ArgumentOutOfRangeException("correctorType");
            }
         }
         
         return "Auto";
      }

      /// <summary>
      /// Converts a PidActionTypeEnum to a SwCompilerPidOutputAction enum.
      /// </summary>
      /// <param name="actionType">The action type to convert.</param>
      /// <returns>A corresponding SwCompilerPidOutputAction enum value.</returns>
      public static SwCompilerPidOutputAction PidActionTypeEnumToSwCompilePidOutputAction(this PidActionTypeEnum actionType)
      {
         switch (actionType)
         {
            case PidActionTypeEnum.Reverse:
            return SwCompilerPidOutputAction.Reverse;
            
            case PidActionTypeEnum.Direct:
            return SwCompilerPidOutputAction.Direct;

            case PidActionTypeEnum.Neutral:
            return SwCompilerPidOutputAction.Neutral;

            default:
            throw new ArgumentOutOfRangeException("actionType");
         }
      }

      /// <summary>
      /// Converts a PidGenericTypeEnum to a SwCompilerPidOutputLimit enum.
      /// </summary>
      /// <param name="limitsModeType">The limit mode to convert.</param>
      /// <returns>A corresponding SwCompilerPidOutputLimit enum value.</returns>
      public static SwCompilerPidOutputLimit PidCompilerOutputLimitToSwCompilerPidOutputLimit(this PidGenericTypeEnum limitsModeType)
      {
         switch (limitsModeType)
         {
            case PidGenericTypeEnum.None:
               return SwCompilerPidOutputLimit.Unlimited;

            case PidGenericTypeEnum.Activated:
               return SwCompilerPidOutputLimit.Limited;

            case PidGenericTypeEnum.NoInverted:
               return SwCompilerPidOutputLimit.NonInvertedLimit;

            default:
               throw new ArgumentOutOfRangeException("limitsModeType");
         }
      }


      /// <summary>
      /// Converts a PidGenericTypeEnum to a SwCompilerPidOutputManualMode enum.
      /// </summary>
      /// <param name="manualModeType">The manual mode to convert.</param>
      /// <returns>A corresponding SwCompilerPidOutputManualMode enum value.</returns>
      public static SwCompilerPidOutputManualMode PidGenericTypeEnumToSwCompilerPidOutputManualMode(this PidGenericTypeEnum manualModeType)
      {
         switch (manualModeType)
         {
            case PidGenericTypeEnum.None:
               return SwCompilerPidOutputManualMode.Unchanged;

            case PidGenericTypeEnum.Activated:
               return SwCompilerPidOutputManualMode.Predefined;

            case PidGenericTypeEnum.NoInverted:
               return SwCompilerPidOutputManualMode.Incremental;

            default:
               throw new ArgumentOutOfRangeException("manualModeType");
         }
      }


      /// <summary>
      /// Builds a mask indicating default value on outputs for fallback mode.
      /// </summary>
      /// <param name="outputs">The digital outputs.</param>
      /// <param name="startPos">The start position.</param>
      /// <param name="end">The end position.</param>
      /// <returns>A mask one bit per digital output, if 1 this output state will be at 1 in case of fallback mode.</returns>
      public static ushort CreateDigitalOutputsFallbackMask(IEnumerable<DiscretOutput> outputs, int startPos, int end)
      {
         ushort fallback = 0;

         for (; startPos < outputs.Count() && startPos <= end; ++startPos)
         {
            if (outputs.ElementAt(startPos).FallbackValue)
            {
               if (startPos < 16)
               {
                  fallback += ConversionHelper.ToUShort(1 << startPos);
               }
               else
               {
                  fallback += ConversionHelper.ToUShort(1 << (startPos - 16));
               }
            }
         }

         return fallback;
      }

      /// <summary>
      /// Builds a mask indicating default value on expansion outputs for fallback mode.
      /// </summary>
      /// <param name="outputs">The digital outputs.</param>
      /// <returns>A mask one bit per expansion digital output, if 1 this output state will be at 1 in case of fallback mode.</returns>
      public static uint CreateDigitalExpansionOutputsFallbackMask(IEnumerable<DiscretOutput> outputs)
      {
         int index = 0;
         uint fallback = 0;

         for (; index < outputs.Count(); ++index)
         {
            if (outputs.ElementAt(index).FallbackValue)
            {
               fallback += ConversionHelper.ToUint(1 << index);
            }
         }

         return fallback;
      }

      /// <summary>
      /// Converts a PidCorrectorDynamicEnum in its SwCompilerPidCorrectorDynamic equivalent.
      /// </summary>
      /// <param name="correctorDynamic">The corrector dynamic.</param>
      /// <returns>A corresponding SwCompilerPidCorrectorDynamic enum value.</returns>
      public static SwCompilerPidCorrectorDynamic SwCompilerPidCorrectorDynamicEnumConverter(this PidCorrectorDynamicEnum correctorDynamic)
      {
         switch (correctorDynamic)
         {
            case PidCorrectorDynamicEnum.Slow:
            return SwCompilerPidCorrectorDynamic.Slow;
            
            case PidCorrectorDynamicEnum.Medium:
            return SwCompilerPidCorrectorDynamic.Medium;
            
            case PidCorrectorDynamicEnum.Fast:
            return SwCompilerPidCorrectorDynamic.Fast;
            
            case PidCorrectorDynamicEnum.Iso:
            return SwCompilerPidCorrectorDynamic.Iso;
            
            default:
            throw new ArgumentOutOfRangeException("correctorDynamic");
         }
      }

      /// <summary>
      /// Converts the management level to its compilation service equivalent.
      /// </summary>
      /// <param name="managementLevel">The managementLevel.</param>
      /// <returns>The equivalent compilation service value corresponding to its parameter.</returns>
      public static SwCompilerLevelManagement ToSwCompilerLevelManagement(ManagementLevel managementLevel)
      {
         switch (managementLevel)
         {
            case ManagementLevel.Level1:
               return SwCompilerLevelManagement.Level1;
            case ManagementLevel.Level2:
               return SwCompilerLevelManagement.Level2;
            case ManagementLevel.Level3:
               return SwCompilerLevelManagement.Level3;
            case ManagementLevel.Level4:
               return SwCompilerLevelManagement.Level4;
            case ManagementLevel.Level5:
               return SwCompilerLevelManagement.Level5;
            case ManagementLevel.Level6:
               return SwCompilerLevelManagement.Level6;
            case ManagementLevel.Level7:
               return SwCompilerLevelManagement.Level7;
            case ManagementLevel.Level8:
               return SwCompilerLevelManagement.Level8;
            case ManagementLevel.Level9:
               return SwCompilerLevelManagement.Level9;
            case ManagementLevel.Level10:
               return SwCompilerLevelManagement.Level10;
            case ManagementLevel.Level11:
               return SwCompilerLevelManagement.Level11;
            case ManagementLevel.Level12:
               return SwCompilerLevelManagement.Level12;
            case ManagementLevel.Level13:
               return SwCompilerLevelManagement.Level13;
            case ManagementLevel.Level14:
               return SwCompilerLevelManagement.Level14;
            case ManagementLevel.Level15:
               return SwCompilerLevelManagement.Level15;
            case ManagementLevel.Level16:
               return SwCompilerLevelManagement.Level16;
            case ManagementLevel.Level17:
               return SwCompilerLevelManagement.Level17;
            case ManagementLevel.Level18:
               return SwCompilerLevelManagement.Level18;
            default:
               throw new ArgumentOutOfRangeException("managementLevel");
         }
      }

      /// <summary>
      /// Converts SwStatusMessageErrorLevel in DeviceMessageLevel type.
      /// </summary>
      /// <param name="level">The SwStatusMessageErrorLevel to be converted.</param>
      /// <returns>The corresponding DeviceMessageLevel value.</returns>
      public static DeviceMessageLevel ErrorLvlConverter(SwStatusMessageErrorLevel level)
      {
         switch (level)
         {
            case SwStatusMessageErrorLevel.SwMessageProgWarn:
            return DeviceMessageLevel.Warning;

            case SwStatusMessageErrorLevel.PogError:
            return DeviceMessageLevel.Error;

            case SwStatusMessageErrorLevel.HardError:
            return DeviceMessageLevel.RunBlocking;

            default:
            throw new ArgumentOutOfRangeException("level");
         }
      }

      /// <summary>
      /// Converts DeviceMessageLevel to ErrorLevel.
      /// </summary>
      /// <param name="level">The DeviceMessageLevel value.</param>
      /// <returns>The corresponding ErrorLevel Value.</returns>
      public static ErrorLevel ConvertToCompilationLevel(Common.CommonCore.UserNotification.DeviceMessageLevel level)
      {
         switch (level)
         {
            case DeviceMessageLevel.Warning:
            return ErrorLevel.ProgWarn;

            case DeviceMessageLevel.Error:
            return ErrorLevel.ProgError;

            case DeviceMessageLevel.RunBlocking:
            return ErrorLevel.ProgError;

            case DeviceMessageLevel.Information:
            return ErrorLevel.ProgWarn;

            default:
            throw new ArgumentOutOfRangeException("level");
         }
      }


      #region Version

      /// <summary>
      ///   Returns Uint catalog version from 4 int.
      /// </summary>
      /// <param name="major"> first value. </param>
      /// <param name="minor"> second value. </param>
      /// <param name="build"> third value. </param>
      /// <param name="revision"> fourth value. </param>
      /// <returns> the unsigned integer matching the given version. </returns>
      public static uint CatalogVersionToUint(int major, int minor, int build, int revision)
      {
         uint version = 0;
         version |= (uint)(major << 24); // major version. 
         version |= (uint)(minor << 16); // minor version
         version |= (uint)(build << 8); // build version
         version |= (uint)revision; // revision version 
         return version;
      }

      /// <summary>
      ///   Returns the catalog version from the given unsigned integer.
      /// </summary>
      /// <param name="catalogVersion"> the unsigned int to convert </param>
      /// <returns> the catalog version. </returns>
      public static Version UintToCatalogVersion(uint catalogVersion)
      {
         int major = ((int)catalogVersion & unchecked((int)0xFF000000)) >> 24;
         int minor = ((int)catalogVersion & 0x00FF0000) >> 16;
         int build = ((int)catalogVersion & 0x0000FF00) >> 8;
         int revision = (int)catalogVersion & 0x000000FF;

         if (major == 0 && minor == 0 && build == 0 && revision == 0)
         {
            return ServiceLocator.Current.GetInstance<IManagementLevelService>().GetCatalogVersionFromMntLevel(ManagementLevel.Level1);
         }

         return new Version(major, minor, build, revision);
      }

      /// <summary>
      ///   Returns the ManagementLevel corresponding to the value.
      /// </summary>
      /// <param name="value"> value to convert. </param>
      /// <returns> the ManagementLevel. </returns>
      public static ManagementLevel ConvertToManagementLevel(ushort value)
      {
         ManagementLevel managementLevelMax = ServiceLocator.Current.GetInstance<IManagementLevelService>().GetManagementLevelMax();
         if (value == 0x00)
         {
            return ManagementLevel.Level1;
         }

         // managementLevelMax is considered as impossible value
         if (value > (int)managementLevelMax)
         {
            return ManagementLevel.NoManagementLevel;
         }

         return (ManagementLevel)value;
      }

      /// <summary>
      ///   Returns the corresponding product family type.
      /// </summary>
      /// <param name="familyNumber">
      ///   the family number of the product:<br />
      ///   48 for TM200<br />
      ///   49 or 50 for TM251<br />
      /// </param>
      /// <returns>
      ///   the family type of the product:<br />
      ///   1 for TM200<br />
      ///   2 for TM251<br />
      ///   0 NONE
      /// </returns>
      public static FamilyType IntToFamilyTypeConverter(int familyNumber)
      {
         switch (familyNumber)
         {
            case 48:
            return FamilyType.TM200;
            case 49:
            case 50:
            return FamilyType.TM251;
            default:
            return FamilyType.NONE;
         }
      }

      #endregion // Version

      /// <summary>
      /// Converts a mapping
      /// </summary>
      /// <param name="address">The string</param>
      /// <param name="defaultValue">The default value</param>
      /// <returns>The value.</returns>
      public static UInt16 ConvertPtoIoMapping(string address, UInt16 defaultValue)
      {
         if (string.IsNullOrEmpty(address) || address.Equals("NotUsed"))
         {
            return defaultValue;
         }

         string[] parts = address.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
         UInt16 value;
         if (parts.Length > 1 && UInt16.TryParse(parts[1], out value))
         {
            return value;
         }

         return defaultValue;
      }

      /// <summary>
      ///   Converts the mapping.
      /// </summary>
      /// <param name="index"> The index.</param>
      /// <param name="isInput"> if set to <c>true</c> [is input].</param>
      /// <returns> </returns>
      public static string ConvertBackPtoIoMapping(string index, bool isInput)
      {
         return string.Format(isInput ? "%I{0}.{1}" : "%Q{0}.{1}", 0, index);

      }


      /// <summary>
      /// use manage array as desccbd array and the converts to it c# equivalante struct.
      /// </summary>
      /// <typeparam name="T">Struct to assign the array to.</typeparam>
      /// <param name="buffer">the bytes array to assign.</param>
      /// <returns> The struct.</returns>
      public static T ConvertByteToStruc<T>(this byte[] buffer)
      {

         GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
         T obj = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
         handle.Free();
         return obj;
      }

      #endregion Methods

      #region Nested Types

      private enum DialogBoxId
      {
         NONE = 0,
         IDOK = 1,
         IDCANCEL = 2,
         IDABORT = 3,
         IDRETRY = 4,
         IDIGNORE = 5,
         IDYES = 6,
         IDNO = 7
      }
      #endregion Nested Types
   }
}
