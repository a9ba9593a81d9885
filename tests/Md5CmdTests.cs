/*
 * Tests the md5c command-line program by swapping Console.Out for a StringWriter, calling
 * Md5Cmd.Main with chosen arguments and checking the captured text. Temp files supply file input.
 * Text digests are compared with the digest of a file holding the same UTF-8 bytes, and file
 * digests with MD5Services.getMD5sum.
 */
namespace NetMD5 {
    using System;
    using System.IO;
    using System.Text;
    using Xunit;
    
    /// <summary>
    /// Runs the program as its Main does and checks what it prints. One class, so the captured
    /// console is never shared between tests running in parallel.
    /// </summary>
    public class Md5CmdTests {
        private const string HELP_LINE = "md5c [-ft] [source]";
        
        /// <summary>
        /// Restores the original writer in finally, so an exception from Main cannot leave later
        /// output captured; returns everything Main printed, trailing newline included, which
        /// callers trim.
        /// </summary>
        private string run(params string[] args) {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try {
                Md5Cmd.Main(args);
            }
            finally {
                Console.SetOut(original);
            }
            return output.ToString();
        }
        
        private string tempFile(byte[] content) {
            // GetTempFileName creates an empty file, which WriteAllBytes then overwrites with the
            // given content.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, content);
            return path;
        }
        
        [Fact]
        public void textPrintsDigestOfItsUtf8Bytes() {
            Assert.Equal("5d41402abc4b2a76b9719d911017c592", this.run("-t", "hello").Trim());
            string path = this.tempFile(Encoding.UTF8.GetBytes("héllo"));
            // Comparing untrimmed outputs shows -t hashes UTF-8 bytes, where "é" takes two bytes.
            Assert.Equal(this.run("-f", path), this.run("-t", "héllo"));
        }
        
        [Fact]
        public void filePrintsTwoDigitsPerByteAndMatchesGetMD5sum() {
            string path = this.tempFile(new byte[0]);
            // The known MD5 of zero bytes, checked through Main and then directly.
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", this.run("-f", path).Trim());
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", new MD5Services().getMD5sum(path));
            // Both calls must have closed the file: an exclusive open fails while a handle stays.
            new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }
        
        [Fact]
        public void missingFilePrintsMessageAndNoDigest() {
            // A fresh GUID name under the temp folder makes an existing file practically
            // impossible.
            string output = this.run("-f", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Assert.Equal("Invalid file name!", output.Trim());
        }
        
        [Fact]
        public void helpOptionPrintsHelp() {
            Assert.Contains(HELP_LINE, this.run("-?"));
        }
        
        [Fact]
        public void fewerThanTwoArgumentsPrintsNotEnough() {
            Assert.Equal("Not enough argument. Use [-?] for help", this.run().Trim());
            // A lone option is still one argument, so it gets the same message.
            Assert.Equal("Not enough argument. Use [-?] for help", this.run("-t").Trim());
        }
        
        [Fact]
        public void unknownOptionPrintsErrorThenHelp() {
            string output = this.run("-x", "y");
            Assert.StartsWith("Invalid options!", output.Trim());
            Assert.Contains(HELP_LINE, output);
        }
    }
}
