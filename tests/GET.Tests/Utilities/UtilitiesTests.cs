/*
 * Round-trips three helpers of Com.Sydevan.Utilities: string compression to base64, the client id
 * and its chunk, and the token's reversible scrambling.
 */
using System;
using System.Text;
using Com.Sydevan.Utilities;
using Xunit;

namespace GET.Tests.Utilities
{
    public class UtilitiesTests
    {
        [Fact]
        public void CompressionRoundTripKeepsLongUnicodeText()
        {
            // Longer than the 16 KB read buffer, so the decoder has to loop.
            string text = new StringBuilder().Insert(0, "Société Générale €; ", 2000).ToString();
            // The text repeats one phrase, so it compresses well enough that the base64 result is
            // shorter than the input despite base64's growth.
            string packed = Compression.ZipAndBase64EncodeString(text, Encoding.UTF8);
            Assert.True(packed.Length < text.Length);
            Assert.Equal(text, Compression.ZipAndBase64DecodeString(packed, Encoding.UTF8));
        }

        [Fact]
        public void ClientIdChunkCarriesLoginAndMachineId()
        {
            ClientID id = new ClientID("jdoe");
            ClientID.MachineIDError err;
            // The error value becomes the failure message when the machine id is rejected.
            Assert.True(ClientID.IsMachineID(id.MachineID, out err), err.ToString());

            ClientID back = ClientID.DecodeFromChunk(id.Chunk);
            Assert.Equal("jdoe", back.Login);
            // The decoded id compares equal to the one it came from, not only by login.
            Assert.Equal(id, back);
            // Text that is not a chunk throws ArgumentException rather than returning a value.
            Assert.Throws<ArgumentException>(() => ClientID.DecodeFromChunk("not a chunk!"));
        }

        [Fact]
        public void TokenScramblesReversiblyAndRejectsNonBase64()
        {
            Token token = new Token("0A1B2C3D4E5F6071", Token.DateTimeToString(new DateTime(2024, 3, 1, 10, 20, 30, 40)));
            Assert.Equal("0A1B2C3D4E5F6071", token.ToString());
            Assert.Equal(new DateTime(2024, 3, 1, 10, 20, 30, 40), token.TimeStamp);

            string scrambled = token.Scramble("secret password");
            // The scrambled text differs from the plain base64 of the UTF-16 bytes, so scrambling
            // is more than an encoding.
            Assert.NotEqual(Convert.ToBase64String(Encoding.Unicode.GetBytes("secret password")), scrambled);
            Assert.Equal("secret password", token.Unscramble(scrambled));
            // Input that is not base64 gives null instead of an exception.
            Assert.Null(token.Unscramble("%%%"));
        }
    }
}
