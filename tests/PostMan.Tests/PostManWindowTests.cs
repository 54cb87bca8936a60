/*
 * Drives the PostMan form's private button handlers through reflection, inside a new temporary
 * folder made the current directory. Files the handlers write under relative folders such as
 * Login, Holding, CASH and Bank land there and are deleted afterwards. Each fact fills text boxes
 * with Set, fires a handler with Click or Upload, then checks the written JSON text, its gzip
 * copy, and the form's labels. ApiUser.ini and the cleared tables are in place before the form is
 * created.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PostMan.Tests
{
    /// <summary>The window's buttons, run through their own handlers in a scratch working folder.</summary>
    public class PostManWindowTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each instance its own folder, so facts never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "postman-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept to restore in Dispose, because the current directory belongs to the whole process.
        /// </summary>
        private readonly string startFolder = Environment.CurrentDirectory;
        private readonly Utility.PostMan window;

        public PostManWindowTests()
        {
            Directory.CreateDirectory(folder);
            // Relative paths used by the handlers and by the asserts now resolve inside the
            // scratch folder.
            Environment.CurrentDirectory = folder;
            // A pipe-separated line. OWN01 is the PAR_CODE the bank fact inserts, and 10001
            // matches the member id in the login file name.
            File.WriteAllText("ApiUser.ini", "APIUSER|OWN01|pw|10001\n");
            // Tables the handlers read or write are emptied before each fact.
            Db.Clear("HOLDING_APIRECORD", "EODBALANCE_UPLOAD", "PARTYMST");
            window = new Utility.PostMan();
        }

        public void Dispose()
        {
            window.Dispose();
            // The directory is switched back before deleting, since Windows will not remove a
            // process's current directory.
            Environment.CurrentDirectory = startFolder;
            Directory.Delete(folder, true);
        }

        private void Set(string textBox, string text)
        {
            ((TextBox)Field(textBox)).Text = text;
        }

        private object Field(string name)
        {
            // Reads a private instance field. An unknown name makes GetField return null, and the
            // call then throws NullReferenceException.
            return typeof(Utility.PostMan).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        private int Click(string handler)
        {
            MethodInfo method = typeof(Utility.PostMan).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // Calls the handler as a click would, with a null sender and empty event args, and
            // returns what ClosingMessageBoxes returns.
            return Db.ClosingMessageBoxes(() => method.Invoke(window, new object[] { null, EventArgs.Empty }), window);
        }

        private static string Gunzip(string path)
        {
            using (var gzip = new GZipStream(File.OpenRead(path), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Writes the lines to a CSV in the scratch folder, points the text box at it and fires the
        /// handler. The box count is ignored.
        /// </summary>
        private string Upload(string name, string textBox, string handler, params string[] lines)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            Set(textBox, path);
            Click(handler);
            return path;
        }

        [Fact]
        public void LoginFileHoldsThePasswordEncryptedWithTheKey()
        {
            // A 32-byte key, bytes 1 to 32, selects AES-256.
            byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            Set("txtMemberId", "10001");
            Set("txtLoginId", "LOGIN1");
            Set("txtPassword", "s3cret!");
            Set("txtSecertKey", Convert.ToBase64String(key));

            // Exactly one counted box is expected.
            Assert.Equal(1, Click("btnGet_Click"));

            JObject login = JObject.Parse(Gunzip(@"Login/login10001.txt.gz"));
            Assert.Equal("10001", (string)login["memberCode"]);
            Assert.Equal("LOGIN1", (string)login["loginId"]);
            // Worked: the decoded password is a 16-byte IV followed by ciphertext. Decryption
            // starts at offset 16 and uses the Aes defaults, CBC with PKCS7 padding.
            byte[] sealedPassword = Convert.FromBase64String((string)login["password"]);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = sealedPassword.Take(16).ToArray();
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(sealedPassword, 16, sealedPassword.Length - 16);
                Assert.Equal("s3cret!", Encoding.UTF8.GetString(plain));
            }
        }

        [Fact]
        public void HoldingUploadAndFile()
        {
            Upload("holding.csv", "txtFilePath", "btnUpload_Click_1",
                   "Date,Member PAN,Demat Account,Account Type,UCC,Client Name,Client PAN,ISIN,Security Type,Name of Commodity,Unit Type,Pledged Qty,Free Qty,Total Qty",
                   "05-12-2026,AAAPM1111A,1201,Client,C1,Ravi,ABCPR1234K,INE001A01036,Equity,,Shares,0,10,10",
                   "11-12-2026,AAAPM2222B,1202,Client,C2,Sita,ABCPS1234L,INE002A01018,Equity,,Shares,5,5,10");
            // Three lines were written, header included, and the label shows 3.
            Assert.Equal("3", ((Label)Field("lblTotalHolding")).Text);

            Click("btnHoldingGenrate_Click");

            // Member PAN from the first record; week from the earliest to the latest date.
            string name = "Holding/AAAPM1111A_HS_12112026_01.txt";
            JObject holding = JObject.Parse(File.ReadAllText(name));
            // The plain file and its gzip copy must hold the same text.
            Assert.Equal(File.ReadAllText(name), Gunzip(name + ".gz"));
            Assert.Equal("11-12-2026", (string)holding["lastWeekDay"]);
            Assert.Equal("05-12-2026", (string)holding["weekDay"]);
            JArray records = (JArray)holding["holdingData"];
            // recId numbers the records from 1 in file order.
            Assert.Equal(new[] { "1", "2" }, records.Select(r => (string)r["recId"]));
            Assert.Equal(new[] { "ABCPR1234K", "ABCPS1234L" }, records.Select(r => (string)r["pan"]));
            Assert.Equal("5", (string)records[1]["totalPldgQty"]);

            // A single record, on a machine whose culture reads the month first.
            Upload("holding.csv", "txtFilePath", "btnUpload_Click_1",
                   "Date,Member PAN,Demat Account,Account Type,UCC,Client Name,Client PAN,ISIN,Security Type,Name of Commodity,Unit Type,Pledged Qty,Free Qty,Total Qty",
                   "04-12-2026,AAAPM3333C,1203,Client,C3,Anil,ABCPA1234M,INE003A01016,Equity,,Shares,0,1,1");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under en-US a day-first text would be read month first. The finally block restores
            // the culture for later facts.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Click("btnHoldingGenrate_Click");
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // With one record, the earliest and latest dates coincide. The name is still month
            // first under en-US, so the reading does not follow the machine culture.
            holding = JObject.Parse(File.ReadAllText("Holding/AAAPM3333C_HS_12042026_01.txt"));
            Assert.Equal("04-12-2026", (string)holding["lastWeekDay"]);
            Assert.Equal("ABCPA1234M", (string)((JArray)holding["holdingData"]).Single()["pan"]);
        }

        [Fact]
        public void CashUploadCopiesTheFileAndGenerateGzipsIt()
        {
            Upload("cash.csv", "txtCashEq", "btnCashUpload_Click", "Date,Amount", "11-12-2026,1000");
            // Uploading copies the file unchanged into CASH under the same name.
            Assert.Equal(File.ReadAllText(Path.Combine(folder, "cash.csv")), File.ReadAllText("CASH/cash.csv"));

            Click("btnCashGenrate_Click");

            // WriteAllLines ends every line with Environment.NewLine, so the gzip text ends with
            // one too.
            Assert.Equal("Date,Amount" + Environment.NewLine + "11-12-2026,1000" + Environment.NewLine, Gunzip("CASH/cash.csv.gz"));
        }

        private void UploadBank(params string[] accounts)
        {
            // After account number, IFSC and type come six day columns. The last one's date goes
            // into the file name.
            Upload("bank.csv", "txtBankData", "btnBankUpload_Click",
                   new[] { "Bank Account No,IFSC,Bank Account Type,07-12-2026,08-12-2026,09-12-2026,10-12-2026,11-12-2026,12-12-2026" }
                   .Concat(accounts).ToArray());
        }

        [Fact]
        public void BankUploadAndFileNamedFromTheMembersPan()
        {
            // OWN01 matches the user line in ApiUser.ini, and its ITAXNO supplies the PAN in the
            // file name.
            Db.Insert("PARTYMST", new { PAR_CODE = "OWN01", ITAXNO = "AAACB1234C" });
            UploadBank("111,HDFC0000001,Current,1,2,3,4,5,6", "222,ICIC0000002,Savings,7,8,9,10,11,12");
            // Unlike the holding label, this label counts only data rows: 2.
            Assert.Equal("2", ((Label)Field("lblBank")).Text);

            Click("btnGenrateBank_Click");

            // PAN, then BA, then the last column's date month first, with no _01 suffix.
            string name = "Bank/AAACB1234C_BA_12122026.txt";
            Assert.Equal(File.ReadAllText(name), Gunzip(name + ".gz"));
            // Record keys are the CSV header texts, date headers included.
            JArray balances = (JArray)JObject.Parse(File.ReadAllText(name))["BankBalanceData"];
            Assert.Equal(2, balances.Count);
            Assert.Equal("222", (string)balances[1]["Bank Account No"]);
            Assert.Equal("Savings", (string)balances[1]["Bank Account Type"]);
            Assert.Equal("7", (string)balances[1]["07-12-2026"]);
            Assert.Equal("12", (string)balances[1]["12-12-2026"]);
        }

        [Fact]
        public void BankFileWithoutTheMembersPartyAndASecondUploadReplacingTheFirst()
        {
            // No PARTYMST row exists here, so the file name carries the fixed PAN asserted below.
            // The second upload replaces the first, leaving one record.
            UploadBank("111,HDFC0000001,Current,1,2,3,4,5,6", "222,ICIC0000002,Savings,7,8,9,10,11,12");
            UploadBank("333,SBIN0000003,Savings,1,1,1,1,1,1");
            Assert.Equal("1", ((Label)Field("lblBank")).Text);

            Click("btnGenrateBank_Click");

            JArray balances = (JArray)JObject.Parse(File.ReadAllText("Bank/AAAAA0000A_BA_12122026.txt"))["BankBalanceData"];
            Assert.Equal("333", (string)balances.Single()["Bank Account No"]);
        }
    }
}
