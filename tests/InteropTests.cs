using System.Linq;
using Xunit;

namespace Interop.BaxiLib.Tests
{
    public class InteropTests
    {
        [Fact]
        public void KickMembersKeepTheirVtableOrder()
        {
            var names = typeof(_IBaxiInternal).GetMethods()
                .OrderBy(m => m.MetadataToken)
                .Select(m => m.Name);

            Assert.Equal(new[]
            {
                "KickOnDisplayText", "KickOnPrintText", "KickOnLocalMode", "KickOnError",
                "KickOnSendDataReceived", "KickOnRcvB2B", "KickOnStdRsp"
            }, names);
        }
    }
}
