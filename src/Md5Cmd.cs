/*
 * Command-line entry point that reads an option and a source from the arguments, hashes a file or
 * text through MD5Services, and prints the hex digest. check stores the option, source and digest
 * in fields. printResult then prints whatever digest is stored.
 */
namespace NetMD5 {
    using System;
    using System.IO;
    
    public class Md5Cmd {
        private const string OP_FILE = "-f";
        
        private const string OP_TEXT = "-t";
        
        private const string OP_HELP = "-?";
        
        private MD5Services md5services = null;
        
        private string op = "";
        
        private string src = "";
        
        private string md5key = "";
        
        public Md5Cmd() {
            md5services = new MD5Services();
        }
        
        public void check(string[] args) {
            // With zero or one argument, help is shown only for a lone -?. From two arguments up,
            // only the first two are used.
            if (args.Length < 2) {
                if (args.Length == 1 && args[0].Equals(OP_HELP)) {
                    this.printHelp();
                }
                else {
                    System.Console.WriteLine("\nNot enough argument. Use [-?] for help\n");
                }
            }
            else {
                this.op = args[0];
                this.src = args[1];
                // Options are matched case-sensitively, so "-F" falls through to the
                // invalid-options branch.
                if (this.op.Equals(OP_FILE)) {
                    // Checking first means a missing path gets a message instead of an exception
                    // from FileStream. A path that exists but cannot be opened still throws.
                    if (File.Exists(this.src)) {
                        this.md5key = this.md5services.encodeFile(this.src);
                    }
                    else {
                        this.printError("Invalid file name!");
                    }
                }
                else if (this.op.Equals(OP_TEXT)) {
                    this.md5key = this.md5services.encodeString(this.src);
                }
                else {
                    this.printError("Invalid options!");
                    this.printHelp();
                }
            }
            // Runs after every branch, including help and errors. In those cases md5key is still
            // empty, so a blank line is printed.
            this.printResult();
        }
        
        public void printHelp() {
            string help = "NAME: md5c\n";
            help = (help + "DESCRIPTIONS: Check|Generate the MD5 checksum of the given source\n");
            help = (help + "HOWTO:\n");
            help = (help + "md5c [-ft] [source]\n");
            help = (help + "[-f] : generate MD5 key of file\n");
            help = (help + "[-t] : generate MD5 key of text\n");
            help = (help + "[source] : path to file name or just plain text which key will be genereated for\n");
            help = (help + " eg. md5c -f myfile.doc\n");
            help = (help + "     md5c -t mypassword\n");
            System.Console.WriteLine(help);
        }
        
        public void printError(string msg) {
            System.Console.WriteLine((msg + "\n"));
        }
        
        public void printResult() {
            System.Console.WriteLine(this.md5key);
        }
        
        [STAThread()]
        public static void Main(string[] args) {
            Md5Cmd cmd = new Md5Cmd();
            cmd.check(args);
        }
    }
}
