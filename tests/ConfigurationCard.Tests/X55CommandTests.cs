/*
 * Checks x55Command's checksum arithmetic and the text it gives for NACK codes.
 */
using Xunit;

namespace ConfigurationCard.Tests
{
    public class X55CommandTests
    {
        private readonly x55Command command = new x55Command();

        [Fact]
        public void ChecksumIsTheLowByteOfTheSumOfAllButTheLastByte()
        {
            // 0xFF+0xFF+0xFF+0x22+0x09+0x13+0x00+0x24 = 0x35F, low byte 0x5F; the last byte, 0xAA,
            // is left out of the sum.
            Assert.Equal(0x5F, command.getChecksum(new byte[] { 0xFF, 0xFF, 0xFF, 0x22, 0x09, 0x13, 0x00, 0x24, 0xAA }));

            command.SendData = new byte[] { 0xFF, 0x02, 0x03 };
            // 0xFF+0x02+0x03 = 0x104, so 0x04 is appended after SendData.
            Assert.Equal(new byte[] { 0xFF, 0x02, 0x03, 0x04 }, command.SetChecksum());
        }

        [Fact]
        public void NackCodesHaveTheirText()
        {
            Assert.Equal("WRONG CHECK SUM", command.GetNackString(0x07));
            Assert.Equal("UNKOWN ERROR", command.GetNackString(0x09));
        }
    }
}
