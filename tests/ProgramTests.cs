using Xunit;

namespace RalvaNex.Tests
{
    [Collection("printer")]
    public class ProgramTests
    {
        [Fact]
        public void PrinterListNamesTheQueueAndItsPaperSizes()
        {
            string log = ProgramRun.Run("printer-list");
            Assert.Contains("Drucker : 'Label'", log);
            Assert.Contains("Papier-Name : 'A4'", log);
        }
    }
}
