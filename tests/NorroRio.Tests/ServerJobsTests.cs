using System.Linq;
using System.Windows.Forms;
using NorroRio.Models;
using Xunit;

namespace NorroRio.Tests
{
    public class ServerJobsTests : AddInTest
    {
        [Fact]
        public void UpdateCheckAnswersByTheServersNewestVersion()
        {
            using (var boxes = new Boxes(DialogResult.No))
            using (new Portal("1000"))
            {
                var u = DedicatedFunctions.checkUpdate(); boxes.Pump(() => u.IsCompleted); System.Console.WriteLine("RESULT " + u.Result.Result + " " + u.Result.Content);
                var check = DedicatedFunctions.checkingUpdate();
                boxes.Pump(() => check.IsCompleted);
                Assert.True(check.Result);
                Assert.Empty(boxes.Texts);
            }
        }
    }
}
