/*
 * Symmetric text encryption using one lazily created Rijndael cipher (CBC, PKCS7, 128-bit key and
 * block) that every call shares. encrypt and decrypt both build a 16-byte array from the UTF-8
 * bytes of encryptionKey and set it as both Key and IV before each transform. Because of this,
 * output from encrypt decrypts only with the same key string. generateAuthenticationToken builds a
 * small XML document and returns it encrypted as Base64.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml;

namespace Module.Classes.Utils {
    class EncryptionHelper {
        /// <summary>
        /// Created on the first getCipher call and then reused; each encrypt or decrypt overwrites
        /// its Key and IV.
        /// </summary>
        private static RijndaelManaged cipher;

        public static String encryptionKey {
            get { return "ENCRYPTION_KEY_PLACEHOLDER"; }
        }

        public static RijndaelManaged getCipher() {
            if (cipher == null) {
                cipher = new RijndaelManaged();
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.PKCS7;
                cipher.KeySize = 128;
                cipher.BlockSize = 128;
            }
            return cipher;
        }

        /// <summary>
        /// Null or empty text is returned as is, without encryption. Any other text is UTF-8
        /// encoded, encrypted and returned as Base64.
        /// </summary>
        public static String encrypt(String text) {
            String _returnValue = text;

            if (!String.IsNullOrEmpty(text)) {
                // The key bytes are zero-padded or truncated to 16 bytes. A 10-byte string leaves
                // the last 6 bytes zero, and a 20-byte string loses its last 4.
                byte[] keyArray = new byte[16];
                byte[] iv = System.Text.Encoding.UTF8.GetBytes(encryptionKey);

                int len = iv.Length;
                if (len > keyArray.Length) {
                    len = keyArray.Length;
                }
                Array.Copy(iv, keyArray, len);
                getCipher().Key = keyArray;
                getCipher().IV = keyArray;

                ICryptoTransform _transform = getCipher().CreateEncryptor();
                byte[] _bufferOut = System.Text.Encoding.UTF8.GetBytes(text);
                _returnValue = Convert.ToBase64String(_transform.TransformFinalBlock(_bufferOut, 0, _bufferOut.Length));
            }
            return _returnValue;
        }

        /// <summary>
        /// Unlike encrypt, null or empty input gives String.Empty. Non-Base64 input makes
        /// FromBase64String throw FormatException, and a wrong key or damaged data makes
        /// TransformFinalBlock throw CryptographicException; neither exception is caught here.
        /// </summary>
        public static String decrypt(String text) {
            String _returnValue = String.Empty;

            if (!String.IsNullOrEmpty(text)) {
                byte[] _bufferOut = Convert.FromBase64String(text);
                byte[] keyArray = new byte[16];
                byte[] iv = System.Text.Encoding.UTF8.GetBytes(encryptionKey);
                int len = iv.Length;
                if (len > keyArray.Length) {
                    len = keyArray.Length;
                }
                Array.Copy(iv, keyArray, len);
                getCipher().Key = keyArray;
                getCipher().IV = keyArray;

                ICryptoTransform _transform = getCipher().CreateDecryptor();

                byte[] _plainText = _transform.TransformFinalBlock(_bufferOut, 0, _bufferOut.Length);

                _returnValue = System.Text.Encoding.UTF8.GetString(_plainText);
            }
            return _returnValue;
        }

        public static String generateAuthenticationToken(String pUserID, String pPassword) {
            XmlDocument _document = new XmlDocument();
            _document.LoadXml("<Token/>");

            // Set values

            XmlElement _element = _document.CreateElement("UserID"); 
            _element.InnerText = pUserID;
            _document.DocumentElement.AppendChild(_element);

            _element = _document.CreateElement("Password");
            _element.InnerText = pPassword;
            _document.DocumentElement.AppendChild(_element);

            // TimeStamp holds DateTime.Now.Ticks, so tokens for the same credentials made at
            // different ticks encrypt to different text.
            _element = _document.CreateElement("TimeStamp");
            _element.InnerText = DateTime.Now.Ticks.ToString();
            _document.DocumentElement.AppendChild(_element);

            _document.PreserveWhitespace = false;

            return encrypt(_document.OuterXml);
        }
    }
}
