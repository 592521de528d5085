/*
 * Checks context tokens and blob storage from outside the project. Tokens are built here by
 * calling the project's encrypt method, through reflection, on delimiter-joined fields, then
 * parsed back with decryptContextToken. BlobTests writes its own block file with WriteBlock,
 * records each block's offset and reads each block back through BlobReader. It also builds AES
 * password zips with SharpZipLib. One test runs CompressionUtils in a second application domain
 * whose folder lacks SharpZipLib, so the GZip fallback is chosen there.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SelveRen.Noah.Classes.Services;
using SelveRen.Noah.GPDP.Classes.Utils;
using Xunit;

namespace Tests.SelveRenNoah
{
    public class ContextTokenTests
    {
        // The token is made with the project's own EncryptionHelper (internal, joined from 007).
        static string Encrypt(string text)
        {
            // The type is looked up by full name in the assembly that holds CEDataServices;
            // encrypt is static, so Invoke gets a null target and the text as its one argument.
            var helper = typeof(CEDataServices).Assembly.GetType("Module.Classes.Utils.EncryptionHelper");
            return (string)helper.GetMethod("encrypt").Invoke(null, new object[] { text });
        }

        /// <summary>
        /// Fields are joined in the order decryptContextToken reads them: site domain, user ID,
        /// user name, password, patient ID.
        /// </summary>
        static string Token(params string[] fields)
        {
            return Encrypt(string.Join(CEDataServices.TOKEN_DELIMITER, fields));
        }

        [Fact]
        public void TokenGivesItsFiveFieldsAlsoInUrlSafeForm()
        {
            string token = Token("http://127.0.0.1:8085", "12", "anna", "s3cret", "345");
            // Turns standard Base64 into the URL-safe alphabet and drops the '=' padding; NotEqual
            // proves the token held at least one of these characters, so the second pass really
            // tests the URL-safe form.
            string urlSafe = token.Replace('+', '-').Replace('/', '_').TrimEnd('=');
            Assert.NotEqual(token, urlSafe);

            foreach (string t in new[] { token, urlSafe })
            {
                var context = CEDataServices.decryptContextToken(t);
                Assert.Equal("http://127.0.0.1:8085", context.siteDomain);
                Assert.Equal(12, context.userID);
                Assert.Equal("anna", context.userName);
                Assert.Equal("s3cret", context.userPassword);
                Assert.Equal(345, context.patientID);
            }
        }

        [Fact]
        public void TokenWithAFieldMissingGivesNull()
        {
            // An empty field and a token of only four fields both give null rather than a partly
            // filled context.
            Assert.Null(CEDataServices.decryptContextToken(Token("http://127.0.0.1:8085", "12", "anna", "", "345")));
            Assert.Null(CEDataServices.decryptContextToken(Token("http://127.0.0.1:8085", "12", "anna", "345")));
        }
    }

    public class BlobTests
    {
        /// <summary>
        /// 341 ASCII bytes (a 34-byte opening tag, 300 'x' and a 7-byte closing tag); the repeated
        /// run lets Compress return fewer bytes than it gets.
        /// </summary>
        static readonly byte[] Data = Encoding.UTF8.GetBytes("<Root PatientDirectoryOffset=\"64\">" + new string('x', 300) + "</Root>");

        static byte[] PasswordZip(byte[] data, string password)
        {
            // IsStreamOwner is false so disposing the zip stream leaves this MemoryStream open;
            // ToArray runs after the using block, once disposal has finished the archive.
            var output = new MemoryStream();
            using (var zip = new ZipOutputStream(output) { IsStreamOwner = false, Password = password })
            {
                zip.PutNextEntry(new ZipEntry("Data") { AESKeySize = 256 });
                zip.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }

        // The block layout BlobReader reads: length, flags (top bit: compressed), [decompressed length], data.
        static void WriteBlock(BinaryWriter writer, byte[] payload, bool compressed)
        {
            // The length counts the header too: 4 bytes of length, 4 of flags and 4 more for the
            // decompressed length when compressed, so a plain 341-byte payload gives 349 and an
            // empty one gives 8.
            writer.Write(payload.Length + (compressed ? 12 : 8));
            writer.Write(compressed ? 0x80000000u : 0u);
            if (compressed)
            {
                // Always Data.Length, so compressed blocks written here must expand back to Data.
                writer.Write(Data.Length);
            }
            writer.Write(payload);
        }

        [Fact]
        public void CompressionRoundTripsWithAndWithoutPassword()
        {
            byte[] compressed = CompressionUtils.Compress(Data);
            Assert.True(compressed.Length < Data.Length);
            Assert.Equal(Data, CompressionUtils.Decompress(compressed));
            Assert.Equal(Data, CompressionUtils.Decompress(PasswordZip(Data, "pw"), "pw"));
        }

        // Runs in a domain whose folder holds SelveRen.Noah without SharpZipLib.
        public class WithoutSharpZipLib : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the second domain; MarshalByRefObject lets the test call it through a
            /// proxy, and the byte arrays cross the boundary as copies.
            /// </summary>
            public byte[] RoundTrip(byte[] data)
            {
                Assert.Equal(CompressionUtils.ZipCompressionAssembly.GZip, CompressionUtils.ZipType);
                return CompressionUtils.Decompress(CompressionUtils.Compress(data));
            }
        }

        [Fact]
        public void CompressionFallsBackToGZipWithoutSharpZipLib()
        {
            // The fresh folder gets only three assemblies: the one holding CompressionUtils, this
            // test assembly and the one holding Assert, so SharpZipLib cannot be resolved in the
            // new domain.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (Type type in new[] { typeof(CompressionUtils), typeof(WithoutSharpZipLib), typeof(Assert) })
            {
                File.Copy(type.Assembly.Location, Path.Combine(folder, Path.GetFileName(type.Assembly.Location)));
            }
            AppDomain domain = AppDomain.CreateDomain("WithoutSharpZipLib", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                var other = (WithoutSharpZipLib)domain.CreateInstanceAndUnwrap(typeof(WithoutSharpZipLib).Assembly.FullName, typeof(WithoutSharpZipLib).FullName);
                Assert.Equal(Data, other.RoundTrip(Data));
            }
            finally
            {
                // The domain is unloaded before the delete so that it lets go of the copied
                // assemblies it loaded.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BlobReaderReadsPlainCompressedAndPasswordBlocks()
        {
            string file = Path.GetTempFileName();
            long plain, compressed, protectedBlock, empty;
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // Each block's offset is taken before the block is written; ReadBlob starts from
                // that offset.
                plain = writer.BaseStream.Position;
                WriteBlock(writer, Data, false);
                compressed = writer.BaseStream.Position;
                WriteBlock(writer, CompressionUtils.Compress(Data), true);
                protectedBlock = writer.BaseStream.Position;
                WriteBlock(writer, PasswordZip(Data, "pw"), true);
                empty = writer.BaseStream.Position;
                WriteBlock(writer, new byte[0], false);
            }
            using (var reader = new BlobReader(file))
            {
                Assert.Equal(Data, reader.ReadBlob(plain));
                Assert.Equal(Data, reader.ReadBlob(compressed));
                Assert.Equal(Data, reader.ReadBlob(protectedBlock, "pw"));
                // The empty block, whose length field is just its 8-byte header, reads as null and
                // not as an empty array.
                Assert.Null(reader.ReadBlob(empty));
            }
            File.Delete(file);
        }
    }
}
