using System;
using System.Linq;
using System.Reflection;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.Cryptography;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using Xunit;

namespace CodeGeneratorService.Tests
{
    /// <summary>
    /// Rules and error paths the jobs take through the service (the wrong password at Level18, the unknown address, the
    /// empty line and the disconnected controller are in the job tests).
    /// </summary>
    public class ServiceRuleTests
    {
        // Application passwords: SHA-256 below Level10, salted SHA-256 from Level10 (clear from Level14, in the job
        // tests); download passwords are never hashed.
        [Theory]
        [InlineData(ManagementLevel.Level9, PasswordType.Application, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad")]
        [InlineData(ManagementLevel.Level10, PasswordType.Application, "salted")]
        [InlineData(ManagementLevel.Level9, PasswordType.Download, "abc")]
        public void PasswordIsStoredByTheLevelRuleAndVerifiedByIt(ManagementLevel level, PasswordType type, string stored)
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            project.ManagementLevel = level;
            var protection = project.GlobalProperties.ApplicationProtection;
            protection.Active = protection.DownloadActive = true;
            protection.Password = protection.DownloadPassword = Convert.ToBase64String(Encoding.UTF8.GetBytes("abc"));
            if (stored == "salted")
            {
                stored = EncryptionHelper.EncryptSha256Salted("abc");
                Assert.NotEqual(EncryptionHelper.EncryptSha256("abc"), stored);
            }

            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                service.Connect(project);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                Assert.Equal(stored, service.EndGetPlcAppPassword(service.BeginGetPlcAppPassword(type, null, null).Wait()).Result);
                var right = service.EndVerifyPlcApplicationPassword(service.BeginVerifyPlcApplicationPassword(type, "abc", null, null).Wait());
                var wrong = service.EndVerifyPlcApplicationPassword(service.BeginVerifyPlcApplicationPassword(type, "abd", null, null).Wait());

                Assert.True(right.Success && (bool)right.Result);
                Assert.False(wrong.Success || (bool)wrong.Result);
            }
        }

        [Fact]
        public void MetadataChecksumIsCrc16Modbus()
        {
            var crc = typeof(CodeGeneratorHelper).GetMethod("ComputeChecksum", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal((ushort)0x4B37, crc.Invoke(null, new object[] { Encoding.ASCII.GetBytes("123456789") }));
        }

        [Fact]
        public void ActionThatThrowsEndsInExecutionErrors()
        {
            var project = TestHost.Project(new[] { "LD %I0.0" });
            using (var service = TestHost.Create(project))
            {
                var pou = (IlLadderPou)project.SoftwareConfiguration.MastPous[0];
                var result = service.EndInsertLine(service.BeginInsertLine(pou, 1, 0, "ST %Q0.0", 5, 1, true, null, null).Wait());

                Assert.False(result.Success);
                Assert.IsType<ArgumentOutOfRangeException>(result.ExecutionErrors.Single());
            }
        }
    }
}
