/*
 * Sends a Modbus IO scanner configuration to the binary code generator. It first sends the
 * scanner-wide manager record, which carries packed fallback output values for the port. Only if
 * that call succeeds does it send one device record per scanned device. SetIoScannerDevice maps
 * the 1-based port number to a line type, walks the devices' write channels to build digital
 * fallback bytes and register fallback words, and passes them to
 * SwCompilerManager.BinaryCodeGen.SetModbusIoScanManager. For each device it then turns string
 * fields (addresses, response time, offsets, trigger memory bits, reset variable) into numbers,
 * gathers catalogue identity strings and expansion module configuration, and calls
 * SetModbusIoScanDevice. Status messages from GetStatusMessages are added to the returned
 * ActionResult after each generator call, and any failed call clears Success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    public partial class CodeGeneratorHelper
    {
        /// <summary>
        /// portNumber is 1-based. Success ends false if the manager call or any device call reports
        /// failure. Later devices are still sent after an earlier device fails, but no device is
        /// sent if the manager call fails.
        /// </summary>
        internal static ActionResult SetIoScannerDevice(
            IoScannerEntityBase scannerEntity, int portNumber)
        {
            if (scannerEntity == null)
            {
                throw new ArgumentNullException("scannerEntity");
            }

            var actionResult = new ActionResult() { Success = true };

            // Converts the 1-based port number to the 0-based index sent to the generator, so port
            // 1 becomes 0 and port 5 becomes 4.
            var port = (byte)(portNumber - 1);

            //by default it's serial line
            byte lineType = 0;
            var deviceAddressIndex = 100;

            // Index 0 keeps line type 0, indexes 1 to 3 give line type 1, and index 4 gives line
            // type 2. Any other index leaves line type 0.
            switch (port)
            {
                    //serial line
                    case 0:
                    lineType = 0;
                    break;
                    case 1:
                    case 2:
                    case 3:
                    lineType = 1;
                    deviceAddressIndex = 200;
                    break;
                    case 4:
                    lineType = 2;
                    deviceAddressIndex = 300;
                    break;
            }

            // Digital fallbacks are packed eight per byte and register fallbacks are kept as
            // 16-bit values. Both are gathered in device and then channel order, which is the
            // order the generator receives them in.
            var digitalFallback = new List<byte>();
            var registerFallback = new List<short>();

            foreach (var device in scannerEntity.Devices)
            {
                for (var i = 0; i < device.Channels.Count; i++)
                {
                    // Only channels that write to the device contribute fallbacks. A channel takes
                    // them from the digital output list if any entry matches its device and
                    // channel, otherwise from the register output list, never from both.
                    if (device.Channels[i].WriteLength > 0)
                    {
                        
                    var digitalOutputIoScanners = scannerEntity.DigitalOutputsIoScanner.Where(digitalIoScanner => digitalIoScanner.DeviceId == device.DeviceId
                    && digitalIoScanner.ChannelId == device.Channels[i].ChannelId);

                    if (digitalOutputIoScanners.Any())
                    {
                        // Bits are packed least significant first, and a new byte starts for each
                        // channel, so a channel's last partial byte is never shared with the next
                        // channel.
                        short loopIndex = 0;
                        byte initValue = 0;
                        foreach (var digitalOutput in digitalOutputIoScanners)
                        {
                            //need to convert bool to value
                            byte curValue = (byte)digitalOutput.FallbackValue;

                            // Only the lowest bit of each fallback value is kept. For example,
                            // fallbacks 1, 0, 1 set bits 0 and 2, giving the byte 5. A channel
                            // with ten digital outputs yields two bytes, the second holding the
                            // bits for outputs nine and ten.
                            initValue += (byte)((curValue & 0x01) << loopIndex);
                            loopIndex++;

                            //each byte contain 8 values
                            if (loopIndex == 8)
                            {
                                loopIndex = 0;
                                digitalFallback.Add(initValue);
                                initValue = 0;
                            }
                        }

                        //in case the list does not contain enough value to be stored as byte
                        if (loopIndex != 0)
                        {
                            digitalFallback.Add(initValue);
                        }
                    }
                    else
                    {
                            var registerOutputIoScanners =
                            scannerEntity.RegisterOutputsIoScanner.Where(registerIoScanner => registerIoScanner.DeviceId == device.DeviceId
                    && registerIoScanner.ChannelId == device.Channels[i].ChannelId);

                            
                           // Each matching register output adds one short, and a channel with no
                           // matching register outputs adds nothing.
                           registerFallback.AddRange(registerOutputIoScanners
                                .Select(registerIoScanner => registerIoScanner.FallbackValue));
                    }
                    }
                }
            }

            // The register buffer holds two bytes per value, and the manager call receives its
            // byte length rather than the value count.
            var digitalFallbackBytes = new byte[digitalFallback.Count];
            var registerFallbackBytes = new byte[registerFallback.Count * 2];

            for (var i = 0; i < digitalFallback.Count; i++)
            {
                // Copies only the first byte of the short's BitConverter form, which on a
                // little-endian machine is the packed byte itself.
                Array.Copy(BitConverter.GetBytes((short)digitalFallback[i]), 0, digitalFallbackBytes, i, 1);
            }

            for (var i = 0; i < registerFallback.Count; i++)
            {
                // Each short is written in BitConverter byte order at offset i*2, so on a
                // little-endian machine 0x1234 is stored as 0x34 then 0x12.
                Array.Copy(BitConverter.GetBytes(registerFallback[i]), 0, registerFallbackBytes, i * 2, 2);
            }

            // The device count is cast to a byte, and the digital size passed is the number of
            // packed bytes, not the number of outputs.
            if (!SwCompilerManager.BinaryCodeGen.SetModbusIoScanManager(lineType, (byte)scannerEntity.Devices.Count, port, ConversionHelper.ToUShort(digitalFallback.Count),
                ConversionHelper.ToUShort(registerFallback.Count * 2), digitalFallbackBytes, registerFallbackBytes))
            {
                actionResult.Success = false;
            }

            // Messages are collected even when the manager call failed.
            actionResult.ExecutionMessages.AddRange(GetStatusMessages());
            if (actionResult.Success)
            {
                //get IO scanner supported device catalog item
                var catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();

                // The foreach casts each device to SerialLineIoScannerDeviceEntity, so an entry of
                // any other type throws InvalidCastException. RemoteServer devices are detected
                // separately with as.
                foreach (SerialLineIoScannerDeviceEntity device in scannerEntity.Devices)
                {
                    var remoteServer = device as RemoteServer;
                    ushort slaveAddr;
                    try
                    {
                        // Address is read as %DRV followed by a number, so %DRV3 gives 3. Any
                        // parse failure, including a null address or a value above 65535, is
                        // caught and falls back to 0xFFFF.
                        slaveAddr = ushort.Parse(device.Address.Replace("%DRV", string.Empty));
                    }
                    catch (Exception)
                    {
                        slaveAddr = 0xFFFF;
                    }

                    //address 
                    var address = new byte[4];

                    //slaveAddressOrUnitId will contain either a byte or a serial address if it's not a RemoteServer
                    if (!byte.TryParse(device.SlaveAddress, out var slaveAddressOrUnitId))
                    {
                        var addressSplit = device.SlaveAddress.Split('.');
                        for (var j = 0; j < addressSplit.Length; j++)
                        {
                            if (byte.TryParse(addressSplit[j], out var ipByte))
                            {
                                address[j] = ipByte;
                            }                                    
                        }

                        if (remoteServer != null)
                        {
                            // For a RemoteServer the unit id comes from InitRequestUnitId, and
                            // byte.Parse throws if that is not a number from 0 to 255. Other
                            // devices with a dotted address keep the 0 left by the failed
                            // TryParse.
                            slaveAddressOrUnitId = byte.Parse(remoteServer.InitRequestUnitId);
                        }
                    }

                    // A response time that is not a number from 0 to 255 becomes 0.
                    byte.TryParse(device.ResponseTime, out var responseTime);

                    // Each init request is mapped field for field. Its buffered flag is 1 only for
                    // TypEtwinBuffered devices, the same flag that is passed for the whole device
                    // in the device call.
                    var initReqs = new SwCompilerStruct_INIT_REQUEST[device.InitRequests.Count];
                    for (var i = 0; i < device.InitRequests.Count; i++)
                    {
                        initReqs[i] = new SwCompilerStruct_INIT_REQUEST
                        {
                            functionCode = (byte)device.InitRequests[i].AccessType,
                            length = (byte)device.InitRequests[i].Length,
                            registerOffset = NumberBaseHelper.NumberToUshort(device.InitRequests[i].Offset),
                            initValue = NumberBaseHelper.StringToUShortArray(device.InitRequests[i].InitializationValue),
                            bufferedInitRequest =
                                (device.DeviceGeneralType == IoScannerDeviceType.TypEtwinBuffered) ? (byte)(1) : (byte)0
                        };
                    }
                    //channels
                    var channels = new SwCompilerStruct_CHANNEL[device.Channels.Count];
                    for (var i = 0; i < device.Channels.Count; i++)
                    {
                        ushort triggerValue;
                        if (device.Channels[i].Trigger == IoScannerChannelTrigger.Cyclic)
                        {
                            // Cyclic channels send CyclingTime multiplied by 10, so 50 gives 500.
                            // Other triggers send the index parsed from MemoryBit instead.
                            triggerValue = ConversionHelper.ToUShort(device.Channels[i].CyclingTime * 10);
                        }
                        else
                        {
                            AddressParser.ExtractIndexFromVariable(device.Channels[i].MemoryBit, out var returnIndex);
                            triggerValue = ConversionHelper.ToUShort(returnIndex);
                        }

                        // Input, output and fallback pointers are left at 0 here. Only offsets,
                        // quantities, trigger and error handling come from the channel.
                        var channel = new SwCompilerStruct_CHANNEL
                        {
                            functionCode = (byte)device.Channels[i].AccessType,
                            triggerType = (byte)device.Channels[i].Trigger,
                            triggerValue = triggerValue,
                            firstReadObject = NumberBaseHelper.NumberToUshort(device.Channels[i].ReadOffset),
                            readQuantity = (byte)device.Channels[i].ReadLength,
                            bKeepLastValue = (byte)device.Channels[i].ErrorHandling,
                            ptrDigitalInput = 0,
                            ptrRegisterInput = 0,
                            firstWriteObject = NumberBaseHelper.NumberToUshort(device.Channels[i].WriteOffset),
                            writeQuantity = (byte)device.Channels[i].WriteLength,
                            reserved3 = 0,
                            ptrDigitalOutput = 0,
                            ptrRegisterOutput = 0,
                            pQNfallback = 0,
                            pQWNfallback = 0
                        };

                        channels[i] = channel;
                    }

                    // 0xFFFF is sent for a device with no reset variable. Otherwise the index
                    // parsed from the variable name is sent.
                    ushort resetVariable = 0xFFFF;
                    if (!string.IsNullOrEmpty(device.ResetVariable))
                    {
                        AddressParser.ExtractIndexFromVariable(device.ResetVariable, out var returnIndex);
                        resetVariable = ConversionHelper.ToUShort(returnIndex);
                    }

                    var vendorName = string.Empty;
                    var productName = string.Empty;
                    var majorMinorRevision = string.Empty;

                    // Each identity string stays empty unless the catalogue returns a description
                    // and that description has the named property, which is checked by reflection
                    // before it is read.
                    var deviceDescription = catalogueService.GetIoScannerDeviceFromDeviceTypeId(device.DeviceTypeId);

                    if (deviceDescription != null)
                    {
                        if (ReflectionHelper.IsPropertyExist(deviceDescription, "VendorId"))
                        {
                            vendorName = deviceDescription.VendorId;
                        }

                        if (ReflectionHelper.IsPropertyExist(deviceDescription, "ProductCode"))
                        {
                            productName = deviceDescription.ProductCode;
                        }

                        if (ReflectionHelper.IsPropertyExist(deviceDescription, "MajorMinorRevision"))
                        {
                            majorMinorRevision = deviceDescription.MajorMinorRevision;
                        }
                    }

                    // The module array, numObjects and lastLocalModuleIndex all use the number of
                    // expansion modules. Convert.ToByte throws OverflowException if there are more
                    // than 255.
                    SwCompilerStruct_CONF_TABLE_EXPIO expansionModules = new SwCompilerStruct_CONF_TABLE_EXPIO()
                    {
                        cfg = new SwCompilerStruct_CF_OBJ_BC_DIO[device.ModulesExtensionObject.Count()],
                        sizeCfg = 28,
                        sizeRt = 0,//This can be handled by runtime itself
                        numObjects = Convert.ToByte(device.ModulesExtensionObject.Count()),
                        lastLocalModuleIndex = Convert.ToByte(device.ModulesExtensionObject.Count()),
                    };

                    int index = 0;
                    foreach (var module in device.ModulesExtensionObject)
                    {
                        // Looks up the catalogue item by module reference. CatalogIdCode is set
                        // only for a positive type id and otherwise keeps its default.
                        var catalogueItem = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(module.Reference);
                        var catalogTypeId = catalogueItem.Identification.Type;

                        if (catalogTypeId > 0)
                        {
                            expansionModules.cfg[index].CatalogIdCode = (ushort)catalogTypeId;
                        }

                        // Expander modules get only the catalogue id, while other modules also get
                        // configuration bytes, input and output counts and the optional flag.
                        if (!module.IsExpander)
                        {
                            int functionalMode = 0;
                            int addr = 0;
                            int additionalModuleType = 0;
                            int configSize = 0;
                            // A module with any digital input or output is configured as digital
                            // and counts its digital points; otherwise it is configured as a
                            // special module and counts its analog points. The digital path takes
                            // the size from the returned array (0 if null), while the special path
                            // uses the size the delegate reports.
                            if (module.DigitalInputs.Count > 0 || module.DigitalOutputs.Count > 0)
                            {
                                AsyncCodeGeneratorService.CompilerDelegate_OnGetConfForDigitalModule(module, ref expansionModules.cfg[index].confModule,
                                    ref functionalMode, ref addr, ref additionalModuleType);
                                expansionModules.cfg[index].ConfModuleSize = Convert.ToByte(expansionModules.cfg[index].confModule?.Count() ?? 0);

                                expansionModules.cfg[index].nbInputs = Convert.ToByte(module.DigitalInputs.Count());
                                expansionModules.cfg[index].nbOutputs = Convert.ToByte(module.DigitalOutputs.Count());
                            }
                            else
                            {
                                AsyncCodeGeneratorService.CompilerDelegate_OnGetConfForSpecialModule(module, ref expansionModules.cfg[index].confModule, ref configSize);
                                expansionModules.cfg[index].ConfModuleSize = Convert.ToByte(configSize);
                                expansionModules.cfg[index].nbInputs = Convert.ToByte(module.AnalogInputs.Count());
                                expansionModules.cfg[index].nbOutputs = Convert.ToByte(module.AnalogOutputs.Count());
                            }

                            expansionModules.cfg[index].isOptional = Convert.ToByte(module.IsOptionnal);

                        }
                        // index advances for every module, expanders included, so each cfg entry
                        // lines up with its module's position in the enumeration.
                        index++;
                    }

                    //physical type is either customize (in that case device.DeviceId = maximum value) or detected (the master detect the device when scanning the network, in that case the deviceId is previous value +1)
                    if (
                        !SwCompilerManager.BinaryCodeGen.SetModbusIoScanDevice(lineType, (byte)device.DeviceId, slaveAddr /*deviceAddress*/,
                            (byte)device.DeviceGeneralType, slaveAddressOrUnitId, responseTime, address,
                            (byte)device.InitRequests.Count, (byte)device.Channels.Count, initReqs, channels, ConversionHelper.ToUShort(device.DeviceTypeId),
                            resetVariable, vendorName, productName, majorMinorRevision, expansionModules, (byte)device.ModulesExtensionObject.Count(),
                            (device.DeviceGeneralType == IoScannerDeviceType.TypEtwinBuffered) ? (byte)(1) : (byte)0, device.DelayBetweenInitReq, device.NbRetriesOnExcepInitReq))
                    {
                        // The call also receives the module count and buffered flag alongside the
                        // expansion table. A failure here clears Success, but the loop still goes
                        // on to the next device.
                        actionResult.Success = false;
                    }

                    // Messages are gathered after each device call, so the result lists them in
                    // device order.
                    actionResult.ExecutionMessages.AddRange(GetStatusMessages());
                }
            }
            // Success stays true only if every generator call made here returned true.
            return actionResult;
        }
    }
}
