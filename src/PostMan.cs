/*
 * Windows form that builds member report files. It encrypts a login password into a gzipped JSON
 * login file. It loads holding and bank end-of-day files into database tables through Loader and
 * copies a cash file into a local folder. It then turns the tables into JSON files under
 * working-directory folders (Login, Holding, CASH, Bank). Handlers run independently; they share
 * the path text boxes, which Browse fills and Upload and Generate read, and the tables, which
 * Upload fills and Generate reads. GetNoRecord refreshes the count labels at start-up and after
 * each load, and cash Generate needs the file Upload copied into CASH.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using System.Net;
using System.Security.Cryptography;
using RestSharp;
using RestSharp.Deserializers;



namespace Utility
{
    public class PostMan : Form
    {
        /// <summary>
        /// The four group boxes hold, in order of the layout, login generation (groupBox1), holding
        /// upload (groupBox4), cash upload (groupBox2) and bank end-of-day upload (groupBox3).
        /// </summary>
        private GroupBox groupBox2;
        private Button btnCashUpload;
        private Button btnBrwsCash;
        private Label lblCash;
        private Label label5;
        private Label label6;
        /// <summary>
        /// Path of the cash file; read both by Upload, which copies it, and by Generate, which only
        /// takes its file name to find the copy in CASH.
        /// </summary>
        private TextBox txtCashEq;
        private TextBox txtFilePath;
        private Label lblTotalHolding;
        private Label label8;
        private Label label9;
        private Button btnBankUpload;
        private Button btnbrws;
        private Label lblBank;
        private TextBox txtBankData;
        private Button btnBrowes;
        private GroupBox groupBox4;
        private Button btnUpload;
        private Label label4;
        private GroupBox groupBox3;
        private Label label7;
        private Button btnGet;
        private TextBox txtSecertKey;
        private TextBox txtPassword;
        private Label label2;
        private Label label1;
        private GroupBox groupBox1;
        private Button btnCashGenrate;
        private Button btnHoldingGenrate;
        private Button btnGenrateBank;
        private TextBox txtLoginId;
        private TextBox txtMemberId;
        private Label label11;
        private Label label10;
        /// <summary>
        /// Disposed in Dispose only when not null; InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PostMan()
        {
            InitializeComponent();
            // Without a database the form shows a message and asks the application to exit, and
            // returns before GetNoRecord so no query is run.
            if (!GlobalFunctions.IsDatabaseActive())
            {
                MessageBox.Show("Database Not Running");
                Application.Exit();
                return;
            }
            GetNoRecord();
        }

        private void btnGet_Click(object sender, EventArgs e)
        {
            string password = txtPassword.Text;
            string key = txtSecertKey.Text;
            string memcode = txtMemberId.Text;
            string login = txtLoginId.Text;

            // The password goes in as UTF-8 bytes; the key text must be Base64, or
            // Convert.FromBase64String throws a FormatException before any file is touched.
            byte[] plainText1 = System.Text.Encoding.UTF8.GetBytes(password);
            byte[] keyBytes = Convert.FromBase64String(key);

            byte[] encryptData = PaswordGenrator.Encrypt(plainText1, keyBytes);
            // The encrypted bytes are carried in the JSON as Base64 text.
            string s = Convert.ToBase64String(encryptData);


            string path = "Login";
            bool exists = Directory.Exists(path);
            //Check whether directory with this name exists
            if (!exists)
                Directory.CreateDirectory(path);


            // The file name carries the member code, so a second run for the same member replaces
            // the earlier Login\login<code>.txt.gz; only the gzipped copy is written.
            string lfile = "login" + memcode + ".txt";
            // JSON is built by string concatenation, so the three box values go into it exactly as
            // typed.
            string login_data = "{\"memberCode\":\"" + memcode + "\",\"loginId\":\"" + login + "\",\"password\":\""+s+ "\"}";

            byte[] compdata = System.Text.Encoding.UTF8.GetBytes(login_data);
            byte[] writeBinaryData = gzCompress.Compress(compdata);
            string loginfile = lfile + ".gz";
            File.WriteAllBytes(path + "\\" + loginfile, writeBinaryData);
            MessageBox.Show("Login File Genrated");
        }


        private static string getString(byte[] b)
        {
            return System.Text.Encoding.UTF8.GetString(b);
        }

        private void btnBrowes_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.ShowDialog();
            string FilePath = f.FileName;
            txtFilePath.Text = FilePath;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            string FilePath = txtFilePath.Text;
            Loader.FileLoading(FilePath);
            GetNoRecord();
        }

        /// <summary>
        /// Runs two COUNT(*) queries and shows the results. The holding count covers every row of
        /// HOLDING_APIRECORD, while the bank count leaves out rows whose IFSC is the text 'IFSC'. A
        /// COUNT query returns one row, so the "0" branches cover only an empty result table.
        /// </summary>
        public void GetNoRecord()
        {
            IDbCommand cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*) TOTAL from HOLDING_APIRECORD ";
            DataTable dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count != 0)
            {
                lblTotalHolding.Text = dt.Rows[0]["TOTAL"].ToString();
            }
            else
            {
                lblTotalHolding.Text = "0";
            }
            cmd = null;
            dt = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*)TOTAL from EODBALANCE_UPLOAD where IFSC !='IFSC' ";
            dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count != 0)
            {
                lblBank.Text = dt.Rows[0]["TOTAL"].ToString();
            }
            else
            {
                lblBank.Text = "0";
            }
        }

        /// <summary>
        /// If the dialog is cancelled, FileName is an empty string and the path box is cleared.
        /// </summary>
        private void btnBrowes_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.ShowDialog();
            string FilePath = f.FileName;
            txtFilePath.Text = FilePath;
        }

        /// <summary>
        /// Loads the chosen holding file into the tables via Loader, then refreshes the count
        /// labels so the new totals show.
        /// </summary>
        private void btnUpload_Click_1(object sender, EventArgs e)
        {
            string FilePath = txtFilePath.Text;
            Loader.FileLoading(FilePath);
            GetNoRecord();
        }

        private void btnHoldingGenrate_Click(object sender, EventArgs e)
        {
            string data = string.Empty;
            string finaldata = "";
            string comma = "";
            HoldingData d = new HoldingData();
            HoldingRecord r = new HoldingRecord();
            IDbCommand cmd = null;


            cmd = GlobalFunctions.CreateCommand();
            // WDATE is stored as dd-MM-yyyy text; the query skips the header row, whose WDATE is
            // 'Date', and returns the latest and earliest dates as dd/mm/yyyy.
            cmd.CommandText = " select   to_char(max(to_date(wdate,'dd-MM-yyyy')),'dd/mm/yyyy') maxdate,to_char(min(to_date(wdate,'dd-MM-yyyy')),'dd/mm/yyyy') mindate  from  HOLDING_APIRECORD where wdate!='Date'";
            DateTime maxdate;
            DateTime mindate;
            DataTable weekdt = GlobalFunctions.GetDataTable(cmd);
            // The aggregate always returns one row; with no dated rows its MAX is null.
            if (weekdt.Rows.Count != 0 && weekdt.Rows[0]["maxdate"].ToString() != "")
            {
                // Read day first, as the query writes them, whatever the machine's culture.
                maxdate = DateTime.ParseExact(weekdt.Rows[0]["maxdate"].ToString().Trim(), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                mindate = DateTime.ParseExact(weekdt.Rows[0]["mindate"].ToString(), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Fallback when no dated rows exist: Monday and Saturday of the week seven weeks
                // back. On a Wednesday diff is 1-3 = -2 and diff2 is 6-3 = 3, so mindate is 51
                // days ago (a Monday) and maxdate is 46 days ago (a Saturday).
                DayOfWeek startOfWeek = DayOfWeek.Monday;
                int diff = startOfWeek - DateTime.Now.DayOfWeek;
                DayOfWeek endOfWeek = DayOfWeek.Saturday;
                int diff2 = endOfWeek - DateTime.Now.DayOfWeek;
                maxdate = DateTime.Now.AddDays(-49 + diff2);
                mindate = DateTime.Now.AddDays(-49 + diff);
            }


            cmd = GlobalFunctions.CreateCommand();
            // The header row (WDATE 'Date') comes first; the loop below skips the first row.
            cmd.CommandText = "SELECT * from HOLDING_APIRECORD order by decode(wdate,'Date',0,1)";
            DataTable dt = GlobalFunctions.GetDataTable(cmd);
            // The header row alone has no record to write.
            if (dt.Rows.Count > 1)
            {
                cmd = GlobalFunctions.CreateCommand();
                // Clears today's rows in the report table before the new file is built.
                cmd.CommandText = "delete from HOLDING_APIRECORD_REPORT where trunc(ENTRYDATE)=trunc(sysdate)";
                GlobalFunctions.ExecuteNonQuery(cmd);


                // recordno counts every row, header included, so the value 1 marks the header to
                // skip. reccount numbers only data rows from 1 and becomes recId.
                int recordno = 1;
                int reccount = 1;
                // The member PAN is taken from the first data row.
                r.memberPan = dt.Rows[1]["MPAN"].ToString(); 
                r.lastWeekDay = maxdate.ToString("dd-MM-yyyy");
                r.weekDay =  mindate.ToString("dd-MM-yyyy");
                foreach (DataRow drnew in dt.Rows)
                {
                    if (recordno != 1)
                    {

                        d.recId = reccount.ToString();
                        d.dmat = drnew["MDEMATACC"].ToString();
                        d.accountType = drnew["MTYPE"].ToString();
                        d.ucc = drnew["UCC"].ToString();
                        d.clientName = drnew["CNAME"].ToString();
                        d.pan = drnew["CPAN"].ToString();
                        d.isin = drnew["ISIN"].ToString();
                        d.securityType = drnew["SECURITY_COMM_TYPE"].ToString();
                        d.nameOfCommodity = drnew["NCOMMODITIES"].ToString();
                        d.unitType = drnew["UTYPE"].ToString();
                        d.totalPldgQty = drnew["PLEDGE_BALQTY"].ToString();
                        d.freeBalQty = drnew["FREE_BALQTY"].ToString();
                        d.totalQty = drnew["TOTAL"].ToString();
                        // The same HoldingData object is refilled and serialized on each pass, so
                        // each JSON fragment reflects only the current row.
                        data = data + comma + JsonConvert.SerializeObject(d);
                        if (recordno != 1)
                            comma = ",";
                        reccount++;
                    }
                    recordno++;
                }
                
                // Reformats the joined objects by adding a space after every colon and comma and
                // inside every brace, values included: {"recId":"1"} becomes { "recId": "1" }.
                r.holdingData = "[" + data.Replace(":", ": ").Replace(",", ", ").Replace("{", "{ ").Replace("}", " }") + "]";
            }

            // With no data rows holdingData stays null and an empty array is written; memberPan is
            // then null and concatenates as an empty string.
            finaldata = "{ \"memberPan\": \"" + r.memberPan +  "\", \"lastWeekDay\": \"" + r.lastWeekDay + "\", \"weekDay\": \"" + r.weekDay + "\",\"holdingData\": " + (r.holdingData ?? "[]") + "}";

            string path = "Holding";
            bool exists = Directory.Exists(path);
            //Check whether directory with this name exists
            if (!exists)
                Directory.CreateDirectory(path);

            // Names the file from the member PAN and the latest week date as MMddyyyy, and writes
            // both the plain text and a gzipped copy under Holding.
            string txtfile =  r.memberPan + "_HS_" + maxdate.ToString("MMddyyyy") + "_01.txt";
            File.WriteAllText(path + "\\" + txtfile, finaldata);
            byte[] compdata = Encoding.UTF8.GetBytes(finaldata);
            byte[] writeBinaryData = gzCompress.Compress(compdata);
            string gzipfile = txtfile + ".gz";
            File.WriteAllBytes(path+"\\"+gzipfile, writeBinaryData);
            MessageBox.Show("Holding File Genrated");


        }

        /// <summary>
        /// Only records the cash file path; nothing is read until Upload.
        /// </summary>
        private void btnBrwsCash_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.ShowDialog();
            string FilePath = f.FileName;
            txtCashEq.Text = FilePath;
        }

        private void btnCashUpload_Click(object sender, EventArgs e)
        {
            string uploadpath = "CASH";
            bool uploadpathexists = Directory.Exists(uploadpath);
            //Check whether directory with this name exists
            if (!uploadpathexists)
                Directory.CreateDirectory(uploadpath);

            string sourcepath = txtCashEq.Text;
            FileInfo finfo = new FileInfo(sourcepath);
            string fname = finfo.Name;

            // File.Copy without overwrite throws when the target exists, so any earlier copy with
            // the same name is deleted first; File.Delete does nothing when the file is absent.
            File.Delete(uploadpath + "\\" + fname);
            File.Copy(sourcepath, uploadpath + "\\" + fname);

            MessageBox.Show("Cash and Cash Equivalent Data Uploaded");
            GetNoRecord();
        }

        private void btnCashGenrate_Click(object sender, EventArgs e)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;


            string sourcepath = "CASH";
            string uploadpath = txtCashEq.Text;
            FileInfo finfo = new FileInfo(uploadpath);
            string fname = finfo.Name;
            string gzipfile = fname + ".gz";
 

            // Removes the previous .gz so the compressed file is rebuilt from the copy in CASH,
            // which Upload must have placed there under the same file name.
            File.Delete(sourcepath + "\\" + gzipfile);

            CompressFile(sourcepath + "\\" + fname, sourcepath + "\\" + gzipfile);
            MessageBox.Show("Cash File Genrated");
        }


        /// <summary>
        /// Gzips a file to another file in 1 KB chunks. File.Create truncates any existing
        /// destination.
        /// </summary>
        public void CompressFile(string sourceFile, string destinationFile)
        {

            using (FileStream streamToReadFrom = File.OpenRead(sourceFile))
            {
                using (FileStream streamToWriteTo = File.Create(destinationFile))
                {
                    using (System.IO.Compression.GZipStream GZipToCompress = new System.IO.Compression.GZipStream(streamToWriteTo, System.IO.Compression.CompressionMode.Compress))
                    {
                        byte[] buffer = new byte[1024];
                        int numRead = streamToReadFrom.Read(buffer, 0, buffer.Length);
                        // Read returns 0 only at end of file, so the loop writes each filled part
                        // of the buffer until the source is exhausted.
                        while (numRead > 0)
                        {
                            GZipToCompress.Write(buffer, 0, numRead);
                            numRead = streamToReadFrom.Read(buffer, 0, buffer.Length);
                        }
                        GZipToCompress.Close();
                    }
                }
            }
        }

        private void btnbrws_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.ShowDialog();
            string FilePath = f.FileName;
            txtBankData.Text = FilePath;
        }

        private void btnBankUpload_Click(object sender, EventArgs e)
        {
            // The load goes through Loader; the count label is refreshed afterwards, so it shows
            // data rows only, the header row being excluded by GetNoRecord.
            string path = txtBankData.Text;
            Loader.FileBankLoading(path);
            MessageBox.Show("Bank Data Uploaded");
            GetNoRecord();
        }

        private void btnGenrateBank_Click(object sender, EventArgs e)
        {
            string mainday = "";
            string data = string.Empty;
            string data1 = "";
            string finaldata = "";

            IDbCommand cmd = null;

            BankEod b = new BankEod();
            BankEodD bd = new BankEodD();
            BankData bdata = new BankData();


            cmd = GlobalFunctions.CreateCommand();
            // The row whose IFSC column holds the text 'IFSC' is the header; its DAY1 to DAY6
            // values are the column labels for the six balance days.
            cmd.CommandText = "SELECT * from EODBALANCE_UPLOAD where IFSC='IFSC' ";
            DataTable headerdt = GlobalFunctions.GetDataTable(cmd);
            if (headerdt.Rows.Count != 0)
            {
                int reccount = 0;
                bd.DayN1 = headerdt.Rows[0]["DAY1"].ToString();
                bd.DayN2 = headerdt.Rows[0]["DAY2"].ToString();
                bd.DayN3 = headerdt.Rows[0]["DAY3"].ToString();
                bd.DayN4 = headerdt.Rows[0]["DAY4"].ToString();
                bd.DayN5 = headerdt.Rows[0]["DAY5"].ToString();
                bd.DayN6 = headerdt.Rows[0]["DAY6"].ToString();

                // The sixth day label later names the output file, with its dashes removed.
                mainday = headerdt.Rows[0]["DAY6"].ToString();
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = "SELECT * from EODBALANCE_UPLOAD where IFSC!='IFSC' ";
                DataTable dt = GlobalFunctions.GetDataTable(cmd);
                foreach (DataRow drnew in dt.Rows)
                {
                    b.Bank_Account_No = drnew["BANCKACNO"].ToString();
                    b.IFSC = drnew["IFSC"].ToString();
                    b.Bank_Account_Type = drnew["AC_TYPE"].ToString();
                    b.Day1 = drnew["DAY1"].ToString();
                    b.Day2 = drnew["DAY2"].ToString();
                    b.Day3 = drnew["DAY3"].ToString();
                    b.Day4 = drnew["DAY4"].ToString();
                    b.Day5 = drnew["DAY5"].ToString();
                    b.Day6 = drnew["DAY6"].ToString();
                    // The first object starts the list and each later one is appended after a
                    // comma.
                    if (reccount == 0)
                    {
                        data = JsonConvert.SerializeObject(b);
                    }
                    else
                    {
                        data = data + "," + JsonConvert.SerializeObject(b);
                    }
                    reccount++;
                }
                // Turns the serialized property names into the header's day labels and the two
                // account fields into spaced names. This is text replacement over the whole JSON,
                // so it also rewrites the same words inside values.
                data1 = data.Replace("Day1", bd.DayN1).Replace("Day2", bd.DayN2).Replace("Day3", bd.DayN3).Replace("Day4", bd.DayN4).Replace("Day5", bd.DayN5).Replace("Day6", bd.DayN6).Replace("Bank_Account_Type", "Bank Account Type").Replace("Bank_Account_No", "Bank Account No");
            }

            // With no header row data1 stays empty, giving an empty array, and mainday stays empty
            // too.
            bdata.BankBalanceData = "[" + data1 + "]";

            // BankBalanceData already holds the JSON array, so it goes in as it is, with the
            // escapes JsonConvert placed inside its values: "BankBalanceData":[{"IFSC":..}].
            finaldata = "{\"BankBalanceData\":" + bdata.BankBalanceData + "}";
            string path = "Bank";
            string clientcode = string.Empty;
            string filename = string.Empty;
            string line = string.Empty;
            // Reads ApiUser.ini from the working directory. Each line is split on '|', and any
            // line with more than three fields sets the client code to its second field, so the
            // last such line wins.
            StreamReader sr = new StreamReader("ApiUser.ini");
            while (!sr.EndOfStream)
            {
                line = sr.ReadLine();
                String[] split = line.Split(new Char[] { '|' });

                if (split.Length > 3)
                {
                    clientcode = split[1];
                }
            }
            sr.Close();

            string panno = "";
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // The client code is matched against either party code or short name, bound as one
            // parameter; the first matching row gives the PAN.
            cmd.CommandText = "select itaxno from SYSADM.partymst where par_code=:Pcode or SHORTNM=:Pcode ";
            GlobalFunctions.AddParameter(cmd, "Pcode", clientcode);
            DataTable pandt = GlobalFunctions.GetDataTable(cmd);
            if (pandt.Rows.Count != 0)
            {
                panno = pandt.Rows[0]["itaxno"].ToString();
            }
            else
            {
                // With no match the file is named with this fixed literal.
                panno = "AAAAA0000A";
            }


            bool exists = Directory.Exists(path);
            //Check whether directory with this name exists
            if (!exists)
                Directory.CreateDirectory(path);



            // The file name is PAN, "_BA_" and the sixth day label with dashes removed; both the
            // text file and a gzipped copy are written under Bank.
            string filedate = mainday.Replace("-","");
            filename = panno + "_BA_" + filedate + ".txt";
            File.WriteAllText(path + "\\" + filename, finaldata);

            byte[] compdata = Encoding.UTF8.GetBytes(finaldata);
            byte[] writeBinaryData = gzCompress.Compress(compdata);
            string gzipfile = filename + ".gz";
            File.WriteAllBytes(path + "\\" + gzipfile, writeBinaryData);
            MessageBox.Show("Bank File Genrated");


        }

        /// <summary>
        /// Standard dispose pattern: container-held components are released only on explicit
        /// disposal, then the base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, places them into the four group boxes and wires each button's
        /// Click to its handler. Layout is suspended while controls are added and resumed at the
        /// end so positions are computed once. The holding group is wired to btnBrowes_Click_1 and
        /// btnUpload_Click_1.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox();
            this.btnCashUpload = new Button();
            this.btnBrwsCash = new Button();
            this.lblCash = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.txtCashEq = new TextBox();
            this.txtFilePath = new TextBox();
            this.lblTotalHolding = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.btnBankUpload = new Button();
            this.btnbrws = new Button();
            this.lblBank = new Label();
            this.txtBankData = new TextBox();
            this.btnBrowes = new Button();
            this.groupBox4 = new GroupBox();
            this.btnUpload = new Button();
            this.label4 = new Label();
            this.groupBox3 = new GroupBox();
            this.label7 = new Label();
            this.btnGet = new Button();
            this.txtSecertKey = new TextBox();
            this.txtPassword = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.btnHoldingGenrate = new Button();
            this.btnCashGenrate = new Button();
            this.btnGenrateBank = new Button();
            this.label10 = new Label();
            this.txtMemberId = new TextBox();
            this.label11 = new Label();
            this.txtLoginId = new TextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.Coral;
            this.groupBox2.Controls.Add(this.btnCashGenrate);
            this.groupBox2.Controls.Add(this.btnCashUpload);
            this.groupBox2.Controls.Add(this.btnBrwsCash);
            this.groupBox2.Controls.Add(this.lblCash);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txtCashEq);
            this.groupBox2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new Point(16, 299);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(836, 124);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Trading Cash And Cash Equivalent Upload";
            // 
            // btnCashUpload
            // 
            this.btnCashUpload.Location = new Point(488, 59);
            this.btnCashUpload.Name = "btnCashUpload";
            this.btnCashUpload.Size = new Size(89, 23);
            this.btnCashUpload.TabIndex = 3;
            this.btnCashUpload.Text = "Upload";
            this.btnCashUpload.UseVisualStyleBackColor = true;
            this.btnCashUpload.Click += new EventHandler(this.btnCashUpload_Click);
            // 
            // btnBrwsCash
            // 
            this.btnBrwsCash.Location = new Point(407, 59);
            this.btnBrwsCash.Name = "btnBrwsCash";
            this.btnBrwsCash.Size = new Size(75, 23);
            this.btnBrwsCash.TabIndex = 3;
            this.btnBrwsCash.Text = "Browse";
            this.btnBrwsCash.UseVisualStyleBackColor = true;
            this.btnBrwsCash.Click += new EventHandler(this.btnBrwsCash_Click);
            // 
            // lblCash
            // 
            this.lblCash.AutoSize = true;
            this.lblCash.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCash.ForeColor = Color.Red;
            this.lblCash.Location = new Point(726, 16);
            this.lblCash.Name = "lblCash";
            this.lblCash.Size = new Size(11, 13);
            this.lblCash.TabIndex = 1;
            this.lblCash.Text = ".";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(171, 64);
            this.label5.Name = "label5";
            this.label5.Size = new Size(67, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Select File";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.DarkGreen;
            this.label6.Location = new Point(639, 16);
            this.label6.Name = "label6";
            this.label6.Size = new Size(81, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Total Record";
            // 
            // txtCashEq
            // 
            this.txtCashEq.Location = new Point(244, 59);
            this.txtCashEq.Name = "txtCashEq";
            this.txtCashEq.Size = new Size(156, 20);
            this.txtCashEq.TabIndex = 2;
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new Point(251, 57);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new Size(156, 20);
            this.txtFilePath.TabIndex = 2;
            // 
            // lblTotalHolding
            // 
            this.lblTotalHolding.AutoSize = true;
            this.lblTotalHolding.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalHolding.ForeColor = Color.Red;
            this.lblTotalHolding.Location = new Point(767, 16);
            this.lblTotalHolding.Name = "lblTotalHolding";
            this.lblTotalHolding.Size = new Size(11, 13);
            this.lblTotalHolding.TabIndex = 1;
            this.lblTotalHolding.Text = ".";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.DarkGreen;
            this.label8.Location = new Point(680, 16);
            this.label8.Name = "label8";
            this.label8.Size = new Size(81, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Total Record";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(178, 62);
            this.label9.Name = "label9";
            this.label9.Size = new Size(67, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Select File";
            // 
            // btnBankUpload
            // 
            this.btnBankUpload.Location = new Point(477, 52);
            this.btnBankUpload.Name = "btnBankUpload";
            this.btnBankUpload.Size = new Size(89, 23);
            this.btnBankUpload.TabIndex = 3;
            this.btnBankUpload.Text = "Upload";
            this.btnBankUpload.UseVisualStyleBackColor = true;
            this.btnBankUpload.Click += new EventHandler(this.btnBankUpload_Click);
            // 
            // btnbrws
            // 
            this.btnbrws.Location = new Point(396, 52);
            this.btnbrws.Name = "btnbrws";
            this.btnbrws.Size = new Size(75, 23);
            this.btnbrws.TabIndex = 3;
            this.btnbrws.Text = "Browse";
            this.btnbrws.UseVisualStyleBackColor = true;
            this.btnbrws.Click += new EventHandler(this.btnbrws_Click);
            // 
            // lblBank
            // 
            this.lblBank.AutoSize = true;
            this.lblBank.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBank.ForeColor = Color.Red;
            this.lblBank.Location = new Point(726, 20);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new Size(11, 13);
            this.lblBank.TabIndex = 1;
            this.lblBank.Text = ".";
            // 
            // txtBankData
            // 
            this.txtBankData.Location = new Point(233, 52);
            this.txtBankData.Name = "txtBankData";
            this.txtBankData.Size = new Size(156, 20);
            this.txtBankData.TabIndex = 2;
            // 
            // btnBrowes
            // 
            this.btnBrowes.Location = new Point(414, 57);
            this.btnBrowes.Name = "btnBrowes";
            this.btnBrowes.Size = new Size(75, 23);
            this.btnBrowes.TabIndex = 3;
            this.btnBrowes.Text = "Browse";
            this.btnBrowes.UseVisualStyleBackColor = true;
            this.btnBrowes.Click += new EventHandler(this.btnBrowes_Click_1);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = Color.Silver;
            this.groupBox4.Controls.Add(this.btnHoldingGenrate);
            this.groupBox4.Controls.Add(this.btnUpload);
            this.groupBox4.Controls.Add(this.btnBrowes);
            this.groupBox4.Controls.Add(this.txtFilePath);
            this.groupBox4.Controls.Add(this.lblTotalHolding);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new Point(16, 156);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(836, 124);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Trading Holding Upload";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new Point(495, 57);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new Size(89, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click_1);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(160, 57);
            this.label4.Name = "label4";
            this.label4.Size = new Size(67, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Select File";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = Color.Silver;
            this.groupBox3.Controls.Add(this.btnGenrateBank);
            this.groupBox3.Controls.Add(this.btnBankUpload);
            this.groupBox3.Controls.Add(this.btnbrws);
            this.groupBox3.Controls.Add(this.lblBank);
            this.groupBox3.Controls.Add(this.txtBankData);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new Point(16, 444);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(836, 124);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Trading Eod Balance Upload";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = Color.DarkGreen;
            this.label7.Location = new Point(639, 20);
            this.label7.Name = "label7";
            this.label7.Size = new Size(81, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Total Record";
            // 
            // btnGet
            // 
            this.btnGet.BackColor = Color.DarkRed;
            this.btnGet.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGet.ForeColor = Color.White;
            this.btnGet.Location = new Point(658, 96);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new Size(144, 28);
            this.btnGet.TabIndex = 2;
            this.btnGet.Text = "Genrate File";
            this.btnGet.UseVisualStyleBackColor = false;
            this.btnGet.Click += new EventHandler(this.btnGet_Click);
            // 
            // txtSecertKey
            // 
            this.txtSecertKey.Location = new Point(402, 57);
            this.txtSecertKey.Name = "txtSecertKey";
            this.txtSecertKey.Size = new Size(359, 20);
            this.txtSecertKey.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(85, 57);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(203, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(316, 60);
            this.label2.Name = "label2";
            this.label2.Size = new Size(58, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Secret key";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(28, 60);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Gainsboro;
            this.groupBox1.Controls.Add(this.btnGet);
            this.groupBox1.Controls.Add(this.txtLoginId);
            this.groupBox1.Controls.Add(this.txtSecertKey);
            this.groupBox1.Controls.Add(this.txtMemberId);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(16, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(836, 130);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Genrate Password";
            // 
            // btnHoldingGenrate
            // 
            this.btnHoldingGenrate.Location = new Point(625, 53);
            this.btnHoldingGenrate.Name = "btnHoldingGenrate";
            this.btnHoldingGenrate.Size = new Size(95, 30);
            this.btnHoldingGenrate.TabIndex = 4;
            this.btnHoldingGenrate.Text = "Genrate File";
            this.btnHoldingGenrate.UseVisualStyleBackColor = true;
            this.btnHoldingGenrate.Click += new EventHandler(this.btnHoldingGenrate_Click);
            // 
            // btnCashGenrate
            // 
            this.btnCashGenrate.Location = new Point(654, 55);
            this.btnCashGenrate.Name = "btnCashGenrate";
            this.btnCashGenrate.Size = new Size(95, 30);
            this.btnCashGenrate.TabIndex = 4;
            this.btnCashGenrate.Text = "Genrate File";
            this.btnCashGenrate.UseVisualStyleBackColor = true;
            this.btnCashGenrate.Click += new EventHandler(this.btnCashGenrate_Click);
            // 
            // btnGenrateBank
            // 
            this.btnGenrateBank.Location = new Point(654, 48);
            this.btnGenrateBank.Name = "btnGenrateBank";
            this.btnGenrateBank.Size = new Size(95, 30);
            this.btnGenrateBank.TabIndex = 4;
            this.btnGenrateBank.Text = "Genrate File";
            this.btnGenrateBank.UseVisualStyleBackColor = true;
            this.btnGenrateBank.Click += new EventHandler(this.btnGenrateBank_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(28, 25);
            this.label10.Name = "label10";
            this.label10.Size = new Size(57, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Member Id";
            // 
            // txtMemberId
            // 
            this.txtMemberId.Location = new Point(85, 22);
            this.txtMemberId.Name = "txtMemberId";
            this.txtMemberId.Size = new Size(203, 20);
            this.txtMemberId.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(316, 25);
            this.label11.Name = "label11";
            this.label11.Size = new Size(45, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Login Id";
            // 
            // txtLoginId
            // 
            this.txtLoginId.Location = new Point(393, 22);
            this.txtLoginId.Name = "txtLoginId";
            this.txtLoginId.Size = new Size(359, 20);
            this.txtLoginId.TabIndex = 1;
            // 
            // PostMan
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(867, 582);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "PostMan";
            this.Text = "PostMan";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }


    }
}
