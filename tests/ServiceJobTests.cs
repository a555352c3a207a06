using System;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using Xunit;

namespace CodeGeneratorService.Tests
{
    public class ServiceJobTests
    {
        [Fact]
        public void LoadedProjectCompilesThroughTheService()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            using (IAsyncCodeGeneratorService service = TestHost.Create(project))
            {
                Assert.True(service.EndOpenProject(service.BeginOpenProject(project, new Version(1, 18, 0, 0), null, null).Wait()).Success);
                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, new byte[0], null, null, null).Wait()).Success);
                Assert.Same(project.SoftwareConfiguration.MastPous[0], service.PouSectionsOrdering[0]);
            }
        }
    }
}
