/*
 * Rebuilds an IO scanner's device entities from the binary buffers produced by the code generator
 * helper. Execute gets six byte buffers and slices the device buffer into fixed-size device
 * structs. For each device it reads its channel, init-request and expansion-module structs from
 * the other buffers using running offsets, so each device's counts decide which records belong to
 * it. It then walks the decoded devices in the same order as the scanner's Devices list and writes
 * addresses, ids, types, channels, init requests and modules into those entities, adding catalogue
 * data. Two further buffers are passed back untouched as the action result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;

using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;


namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    /// <summary>
    /// Get Serial line Io scanner buffers for Io scanner scripts purpose
    /// </summary>
    
    class GetModbusIoScannerBuffers : WorkerActionBase
	{
		#region Attributes
        ///<summary>
        ///Serial line IO scanner entity
        ///</summary>
        private readonly IoScannerEntityBase _serialLineIoScanner;
        ///<summary>
        ///Serial line IO Scanner type
        ///</summary>
        private readonly int _type;

		#endregion

		#region Constructor
        /// <summary>
        /// Holds the scanner whose Devices entries Execute updates in place; iar is handed to the
        /// base worker action.
        /// </summary>
        public GetModbusIoScannerBuffers(IoScannerEntityBase serialLineIoScanner, int type, IAsyncResult iar): base(iar)
        {
            _type = type;
        	_serialLineIoScanner = serialLineIoScanner;
        }

		#endregion

		#region WorkerActionBase members

        /// <summary>
        /// Decodes the helper's buffers and writes the values into the scanner's devices in place.
        /// On success it returns the helper's ActionResult with Result replaced by a tuple of the
        /// two buffers that are not decoded here.
        /// </summary>
        internal override ActionResult Execute()
        {

            // All six start empty and are replaced by the helper through ref; the tmbc and tmbci
            // buffers come before the module-object buffer in the argument order.
            byte[] scannerBufferMbSl = new byte[0];
            byte[] initRequestsBufferMbSl = new byte[0];
            byte[] channelsBufferMbSl = new byte[0];
            byte[] cfObjBcDioBuffer = new byte[0];
            byte[] tmbcBuffer = new byte[0];
            byte[] tmbciBuffer = new byte[0];

            ActionResult actionResult = CodeGeneratorHelper.GetModbusIoScannerBuffers(ref scannerBufferMbSl, ref initRequestsBufferMbSl, ref channelsBufferMbSl,ref tmbcBuffer,ref tmbciBuffer, ref cfObjBcDioBuffer);
            if (!actionResult.Success)
            {
                // On failure the helper's result is returned as is and no device entity is
                // changed.
                return actionResult;
            }
            //get Structure Size
            var structureSize = Marshal.SizeOf(typeof(SwCompilerStruct_MODBUS_IO_SCAN_DEVICE));
            // Marshal.SizeOf gives the unmanaged layout size of each struct, which is the stride
            // used to cut records out of the flat buffers.
            var channelStructureSize = Marshal.SizeOf(typeof(SwCompilerStruct_CHANNEL));
            var initRequestStructureSize = Marshal.SizeOf(typeof(SwCompilerStruct_INIT_REQUEST));
            var expansionModulesObjectStructureSize = Marshal.SizeOf(typeof(SwCompilerStruct_CF_OBJ_BC_DIO));


            // Each tuple holds one device struct with its channels (Item2), init requests (Item3)
            // and expansion-module objects (Item4).
            var serialLineIoScannerDevices = new List<Tuple<SwCompilerStruct_MODBUS_IO_SCAN_DEVICE, List<SwCompilerStruct_CHANNEL>, List<SwCompilerStruct_INIT_REQUEST>, List<SwCompilerStruct_CF_OBJ_BC_DIO>>>();
            // These offsets run across all devices and are never reset. If device 0 has nbChannel
            // 2, device 1's channels start at 2 * channelStructureSize.
            int channelBufferMbSlOffset = 0;
            int initRequestBufferMbSlOffset = 0;
            int expansionModulesObjectBufferConfOffset = 0;
            // The loop count comes from the entity list, not the buffer length. Device i is read
            // at structureSize * i, and Array.Copy throws if the buffer holds fewer bytes than
            // that.
            for (int i = 0; i < _serialLineIoScanner.Devices.Count; i++)
            {

                var mbSlBuffer = new byte[structureSize];
                Array.Copy(scannerBufferMbSl, structureSize * i, mbSlBuffer, 0, structureSize);
                // Reinterprets the copied bytes as a device struct; its counts drive the three
                // inner loops.
                var device = mbSlBuffer.ConvertByteToStruc<SwCompilerStruct_MODBUS_IO_SCAN_DEVICE>();
                var mbSlScannerWithChannels = new Tuple<SwCompilerStruct_MODBUS_IO_SCAN_DEVICE, List<SwCompilerStruct_CHANNEL>, List<SwCompilerStruct_INIT_REQUEST>, List<SwCompilerStruct_CF_OBJ_BC_DIO>>(device, new List<SwCompilerStruct_CHANNEL>(), new List<SwCompilerStruct_INIT_REQUEST>(), new List<SwCompilerStruct_CF_OBJ_BC_DIO>());
                // Takes the next nbChannel channel records and advances the shared channel offset
                // past them.
                for (int j = 0; j < device.nbChannel; j++)
                {
                    var channelBufferMbSl = new byte[channelStructureSize];
                    Array.Copy(channelsBufferMbSl, channelBufferMbSlOffset, channelBufferMbSl, 0, channelStructureSize);
                    channelBufferMbSlOffset += channelStructureSize;
                    var serialLineIoScannerChannel = channelBufferMbSl.ConvertByteToStruc<SwCompilerStruct_CHANNEL>();

                    mbSlScannerWithChannels.Item2.Add(serialLineIoScannerChannel);
                }
                // Init requests follow the same pattern, using their own shared offset.
                for (int j = 0; j < device.nbInitRequest; j++)
                {
                    var initRequestBufferMbSl = new byte[initRequestStructureSize];
                    Array.Copy(initRequestsBufferMbSl, initRequestBufferMbSlOffset, initRequestBufferMbSl, 0, initRequestStructureSize);
                    initRequestBufferMbSlOffset += initRequestStructureSize;
                    var serialLineIoScannerInitRequest = initRequestBufferMbSl.ConvertByteToStruc<SwCompilerStruct_INIT_REQUEST>();

                    mbSlScannerWithChannels.Item3.Add(serialLineIoScannerInitRequest);

                }
                // Expansion-module objects are counted by objExpIoBC.numObjects and read from
                // cfObjBcDioBuffer.
                for (int j = 0; j < device.objExpIoBC.numObjects; j++)
                {
                    var expansionModulesObjectConfBufferMbSl = new byte[expansionModulesObjectStructureSize];
                    Array.Copy(cfObjBcDioBuffer, expansionModulesObjectBufferConfOffset, expansionModulesObjectConfBufferMbSl, 0, expansionModulesObjectStructureSize);
                    expansionModulesObjectBufferConfOffset += expansionModulesObjectStructureSize;
                    var serialLineIoScannerModule = expansionModulesObjectConfBufferMbSl.ConvertByteToStruc<SwCompilerStruct_CF_OBJ_BC_DIO>();
                    mbSlScannerWithChannels.Item4.Add(serialLineIoScannerModule);
                }
                serialLineIoScannerDevices.Add(mbSlScannerWithChannels);
            }
            // The catalogue service is resolved once and used for device type lookups and module
            // references.
            var catalogueService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ICatalogueService>();
            int index = 0;
            foreach (var serialLineIoScannerInterfaceWithDevice in serialLineIoScannerDevices)
            {
                // Pairs each decoded tuple with the entity at the same position. After the
                // post-increment, index - 1 is that position, which becomes DeviceId.
                var serialLineIoScannerDevice = _serialLineIoScanner.Devices[index++];
                // 0xFFFF marks "no driver address". In that case Address keeps its previous value;
                // otherwise a value of 3 gives "%DRV3".
                if (serialLineIoScannerInterfaceWithDevice.Item1.drvAddr != 0xFFFF)
                {
                    serialLineIoScannerDevice.Address = string.Format("%DRV{0}", serialLineIoScannerInterfaceWithDevice.Item1.drvAddr);
                }
                serialLineIoScannerDevice.DeviceId = index - 1;
                // drvType is cast straight to the enum, and deviceRef becomes the type id used for
                // the catalogue lookup.
                serialLineIoScannerDevice.DeviceGeneralType =
                    (IoScannerDeviceType)serialLineIoScannerInterfaceWithDevice.Item1.drvType;
                serialLineIoScannerDevice.DeviceTypeId = (int)serialLineIoScannerInterfaceWithDevice.Item1.deviceRef;

                // The entity is typed dynamic and may be null. Then DeviceTypeName is left
                // unchanged and both catalogue lists stay empty, so no CanEdit flag is set below.
                dynamic serialLineIoScannerDeviceEntity = catalogueService.GetIoScannerDeviceFromDeviceTypeId(serialLineIoScannerDevice.DeviceTypeId);

                var initRequests = new List<object>();
                var channels = new List<object>();

                if (serialLineIoScannerDeviceEntity != null)
                {
                    serialLineIoScannerDevice.DeviceTypeName = serialLineIoScannerDeviceEntity.DeviceTypeName;
                    if (ReflectionHelper.IsPropertyExist(serialLineIoScannerDeviceEntity, "InitRequests"))
                    {
                        // InitRequest may be a list or a single object. Either way it is copied
                        // into initRequests so ElementAtOrDefault(id) can match it by position.
                        if (serialLineIoScannerDeviceEntity.InitRequests.InitRequest is List<object>)
                        {
                            foreach (var item in serialLineIoScannerDeviceEntity.InitRequests.InitRequest)
                            {
                                initRequests.Add(item);
                            }
                        }
                        else
                        {
                            initRequests.Add(serialLineIoScannerDeviceEntity.InitRequests.InitRequest);
                        }
                    }
                    if (ReflectionHelper.IsPropertyExist(serialLineIoScannerDeviceEntity, "Channels"))
                    {
                        // Channels are normalised the same way so entries can be matched by index
                        // in the channel loop.
                        if (serialLineIoScannerDeviceEntity.Channels.Channel is List<object>)
                        {
                            foreach (var item in serialLineIoScannerDeviceEntity.Channels.Channel)
                            {
                                channels.Add(item);
                            }
                        }
                        else
                        {
                            channels.Add(serialLineIoScannerDeviceEntity.Channels.Channel);
                        }
                    }
                }
                //Set SlaveAddrees
				var serialLineIoScannerInterfaceWithDeviceIp = serialLineIoScannerInterfaceWithDevice.Item1.ip;
                // A non-zero ip means the device is addressed over the network. The IP becomes
                // SlaveAddress, and slaveAddr goes to InitRequestUnitId through a RemoteServer
                // cast, which throws InvalidCastException for any other entity type.
                if (serialLineIoScannerInterfaceWithDeviceIp != 0)
                {
                    var a = (uint) ((serialLineIoScannerInterfaceWithDeviceIp & 0x000000FF) >> 0);
                    var b = (uint) ((serialLineIoScannerInterfaceWithDeviceIp & 0x0000FF00) >> 8);
                    var c = (uint) ((serialLineIoScannerInterfaceWithDeviceIp & 0x00FF0000) >> 16);
                    var d = (uint) ((serialLineIoScannerInterfaceWithDeviceIp & 0xFF000000) >> 24);
                    serialLineIoScannerDevice.SlaveAddress = string.Format("{0}.{1}.{2}.{3}", a, b, c, d);
                    ((RemoteServer)(object) serialLineIoScannerDevice).InitRequestUnitId = serialLineIoScannerInterfaceWithDevice.Item1.slaveAddr.ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    // With no IP the numeric slaveAddr itself is the slave address, formatted with
                    // the current culture.
                    serialLineIoScannerDevice.SlaveAddress = serialLineIoScannerInterfaceWithDevice.Item1.slaveAddr.ToString(CultureInfo.CurrentCulture);
                }
                serialLineIoScannerDevice.ResponseTime = serialLineIoScannerInterfaceWithDevice.Item1.responseTime.ToString(CultureInfo.CurrentCulture);
                // 0xFFFF means no reset bit; otherwise an offset of 12 gives ResetVariable "%M12".
                if (serialLineIoScannerInterfaceWithDevice.Item1.offsetResetMemBit != 0xFFFF)
                {
                    serialLineIoScannerDevice.ResetVariable = "%M" + serialLineIoScannerInterfaceWithDevice.Item1.offsetResetMemBit;
                }
                int id = 0;
                foreach (var initRequestStruct in serialLineIoScannerInterfaceWithDevice.Item3)
                {
                    SerialLineIoScannerInitRequestEntity modbusInitRequest;
                    // Existing init-request entities are reused by position and new ones are
                    // appended when the struct list is longer. Entities beyond the struct count
                    // are kept.
                    if (serialLineIoScannerDevice.InitRequests.Count <= id)
                    {
                        modbusInitRequest = new SerialLineIoScannerInitRequestEntity();
                        serialLineIoScannerDevice.InitRequests.Add(modbusInitRequest);
                    }
                    else
                    {
                        modbusInitRequest = serialLineIoScannerDevice.InitRequests[id];
                    }

                    modbusInitRequest.RequestId = id;
                    modbusInitRequest.AccessType = (IoScannerInitRequestAccessType)initRequestStruct.functionCode;
                    modbusInitRequest.Length = (ushort)initRequestStruct.length;
                    // Length bounds how many initValue entries are turned into the string.
                    modbusInitRequest.InitializationValue = NumberBaseHelper.UShortArrayToString(initRequestStruct.initValue.ToArray(), modbusInitRequest.Length);
                    modbusInitRequest.Offset = initRequestStruct.registerOffset.ToString(CultureInfo.CurrentCulture);
                    // ElementAtOrDefault returns null when the catalogue has fewer init requests
                    // than the struct list, and the flag is then left unchanged. bool.Parse throws
                    // on text other than "True" or "False", ignoring case and surrounding spaces.
                    dynamic initRequest = initRequests.ElementAtOrDefault(id);
                    if (initRequest != null && ReflectionHelper.IsPropertyExist(initRequest, "CanEditInitRequest"))
                    {
                        modbusInitRequest.CanEditInitRequest = bool.Parse(initRequest.CanEditInitRequest);
                    }
                    id++;
                }
                id = 0;
                foreach (var channelStruct in serialLineIoScannerInterfaceWithDevice.Item2)
                {
                    SerialLineIoScannerChannelEntity modbusChannel;
                    // Channel entities are reused by position or appended, as with init requests.
                    if (serialLineIoScannerDevice.Channels.Count <= id)
                    {
                        modbusChannel = new SerialLineIoScannerChannelEntity();
                        serialLineIoScannerDevice.Channels.Add(modbusChannel);
                    }
                    else
                    {
                        modbusChannel = serialLineIoScannerDevice.Channels[id];

                    }


                    modbusChannel.ChannelId = id;
                    modbusChannel.AccessType = (IoScannerChannelAccessType)channelStruct.functionCode;
                    modbusChannel.Trigger = (IoScannerChannelTrigger)channelStruct.triggerType;
                    // Only a cyclic trigger stores a cycle time; any other trigger treats
                    // triggerValue as a memory-bit offset.
                    if (modbusChannel.Trigger == IoScannerChannelTrigger.Cyclic)
                    {
                        // The value is scaled by 0.1 and truncated by the cast: triggerValue 1005
                        // gives 100.5, stored as 100.
                        modbusChannel.CyclingTime = (ushort)(channelStruct.triggerValue * 0.1);
                    }
                    else
                    {
                        // For example, triggerValue 20 gives MemoryBit "%M20"; CyclingTime is not
                        // changed on this path.
                        modbusChannel.MemoryBit = "%M" + channelStruct.triggerValue;
                    }
                    modbusChannel.ReadOffset = channelStruct.firstReadObject.ToString(CultureInfo.CurrentCulture);
                    modbusChannel.ReadLength = (ushort) channelStruct.readQuantity;
                    modbusChannel.WriteOffset = channelStruct.firstWriteObject.ToString(CultureInfo.CurrentCulture);
                    modbusChannel.WriteLength = (ushort) channelStruct.writeQuantity;
                    // bKeepLastValue is cast directly to the error-handling enum, so its numeric
                    // values must match the enum's.
                    modbusChannel.ErrorHandling = (IoScannerChannelErrorHandling) channelStruct.bKeepLastValue;

                    // The catalogue channel at the same index supplies CanEditChannel, with the
                    // same null and parse behaviour as for init requests.
                    dynamic channel = channels.ElementAtOrDefault(id);
                    if (channel != null && ReflectionHelper.IsPropertyExist(channel, "CanEditChannel"))
                    {
                        modbusChannel.CanEditChannel = bool.Parse(channel.CanEditChannel);
                    }

                    id++;
                }

                //Expansion Module as TWDLMDA20DTK can abe added by default at IO scanner level
                serialLineIoScannerDevice.ModulesExtensionObject.Clear();

                //Expansion Modules defined explicitly
                foreach (var expansionModulesObjectStruct in serialLineIoScannerInterfaceWithDevice.Item4)
                {
                    // Each module struct becomes a new entity. Its catalog id code is mapped to a
                    // reference string, which is used both as Reference and to look up the
                    // catalogue item.
                    var moduleExtensionObject = new ModuleExtensionObject();
                    var conf = expansionModulesObjectStruct.GetConfModule();
                    var referenceString = CatalogHelper.GetModuleReferenceByType(expansionModulesObjectStruct.CatalogIdCode);
                    var catalogueItem = catalogueService.GetCatalogueItem(referenceString);
                    moduleExtensionObject.Reference = referenceString;
                    // Convert.ToBoolean maps any non-zero isOptional to true and 0 to false.
                    moduleExtensionObject.IsOptionnal = Convert.ToBoolean(expansionModulesObjectStruct.isOptional);
                    moduleExtensionObject.ConfBuffer = conf;
                    // IsExpander comes from the catalogue item found for referenceString.
                    moduleExtensionObject.IsExpander = catalogueItem.IsExpander();

                    serialLineIoScannerDevice.ModulesExtensionObject.Add(moduleExtensionObject);
                }
            }
            // The tmbc and tmbci buffers go back to the caller; the other four are consumed only
            // here.
            actionResult.Result = new Tuple<byte[], byte[]>(tmbcBuffer, tmbciBuffer);
            return actionResult;
        }

        #endregion
    }
}
