using Xunit;

namespace SelvaLia.Tests
{
    public class TsplCommandsTests
    {
        [Fact]
        public void Placeholder() { Assert.True(true); }
    }
}
