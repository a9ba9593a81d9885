/*
 * Computes MD5 digests of a file's contents or of a string's UTF-8 bytes and returns them as
 * lowercase hex strings. Every method reuses the one MD5 instance created in the constructor. The
 * file methods open the path read-only, still letting other readers open it, and stream it through
 * ComputeHash.
 */
namespace NetMD5 {
    using System;
    using System.IO;
    using System.Security.Cryptography;
    
    public class MD5Services {
        private MD5 md5service;
        
        public MD5Services() {
            md5service = new MD5CryptoServiceProvider();
        }
        
        public string encodeFile(string filePath) {
            string md5key = "";
            using FileStream fileStr = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] data = md5service.ComputeHash(fileStr);
            int i;
            for (i = 0; (i < data.Length); i = (i + 1)) {
                // Base-16 conversion drops leading zeros, so byte 10 gives "a"; PadLeft turns it
                // into "0a", keeping two characters per byte.
                md5key = (md5key + Convert.ToString(data[i], 16).PadLeft(2, '0'));
            }
            return md5key;
        }
        
        public string encodeString(string strToEncrypt) {
            string md5key = "";
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
            byte[] data = utf8.GetBytes(strToEncrypt);
            byte[] hash = md5service.ComputeHash(data);
            int i;
            for (i = 0; (i < hash.Length); i = (i + 1)) {
                md5key = (md5key + Convert.ToString(hash[i], 16).PadLeft(2, '0'));
            }
            return md5key.PadLeft(32, '0');
        }
        
        public string getMD5sum(string filePath) {
            string md5 = "";
            using FileStream fileStr = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] data = md5service.ComputeHash(fileStr);
            int i;
            for (i = 0; (i < data.Length); i = (i + 1)) {
                md5 = (md5 + this.toHex(data[i]));
            }
            return md5;
        }
        
        private string toHex(byte value) {
            // The x2 format also gives two lowercase digits (10 becomes "0a"), so this method
            // returns the same string as encodeFile.
            return String.Format("{0:x2}", value);
        }
    }
}
