/*
 * End-to-end checks against the locally running service and the PostgreSQL database behind it.
 * Each test builds a request as a desk client would, encrypting field values with
 * CommonClass.Encrypt, posts it through Post, which decrypts the answer's data, and then reads the
 * stored rows back through Scalar. Each test instance gets its own random PC name in pc, so rows
 * from earlier runs or other tests don't match its queries; nothing is deleted afterwards.
 */
using apiSmartLanvetia;
using apiSmartLanvetia.Models.BLL;
using Newtonsoft.Json.Linq;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace ApiTests
{
    /// <summary>
    /// Every route of the running service (host/service.sh start), posted to as a desk client posts,
    /// with its rows read back from PostgreSQL.
    /// </summary>
    public class RouteTests
    {
        private const string Database = "Host=127.0.0.1;Database=lanvetia;Username=lanvetia;Password=lanvetia";
        /// <summary>
        /// Shared by all tests; it carries the encrypted credential headers that the service
        /// checks.
        /// </summary>
        private static readonly HttpClient Client = NewClient(true);
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets "PC-" plus 32 hex digits of its
        /// own.
        /// </summary>
        private readonly string pc = "PC-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Passing false leaves out the username and password headers, which is how the refusal
        /// test gets refused.
        /// </summary>
        private static HttpClient NewClient(bool signed)
        {
            var client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/jawdahapi/") };
            if (signed)
            {
                client.DefaultRequestHeaders.Add("username", CommonClass.Encrypt("API_USERNAME_PLACEHOLDER"));
                client.DefaultRequestHeaders.Add("password", CommonClass.Encrypt("API_PASSWORD_PLACEHOLDER"));
            }
            return client;
        }

        private static string E(string value)
        {
            return CommonClass.Encrypt(value);
        }

        /// <summary>Posts the body as JSON; returns the answer's status and its decrypted data.</summary>
        private static Tuple<string, string> Post(string route, object body, HttpClient client = null)
        {
            // Blocks on Result rather than awaiting and expects a JSON object with "status" and
            // "data"; the data is encrypted even on an error answer, so it is always decrypted.
            var answer = JObject.Parse((client ?? Client).PostAsJsonAsync(route, body).Result.Content.ReadAsStringAsync().Result);
            return Tuple.Create((string)answer["status"], CommonClass.Decrypt((string)answer["data"]));
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(Database))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        private string AddClientPc(string audioDevice)
        {
            // HEIGHT and EXE_PATH go as plain empty strings, not encrypted text.
            var body = new BLLClientPc { clientpcname = E(pc), AUDIO_DEVICE = E(audioDevice), VIDEO_DEVICE = E("cam"), DB_STATUS = E("ok"), WIDTH = E("1920"), HEIGHT = "", EXE_PATH = "" };
            var answer = Post("manage/AddClientPC", body);
            Assert.Equal("success", answer.Item1);
            return answer.Item2;
        }

        /// <summary>
        /// CPU_Performing_Critical is the only flag sent as true, which the usage test reads back
        /// as True.
        /// </summary>
        private BLLPC_DETAILS Usage(string pcName, string freeSpace)
        {
            var drive = new DiskInfo { Name = E("C:"), AvailableFreeSpace = E(freeSpace), DriveFormat = E("ext4"), DriveType = E("Fixed"), RootDirectory = E("C:\\"), TotalFreeSpace = E(freeSpace), TotalSize = E("500107862016"), VolumeLabel = E("root") };
            return new BLLPC_DETAILS
            {
                client_pc_name = E(pcName), Ready_Drive_Info = new List<DiskInfo> { drive },
                DiskWrite_BytesPerSec = E("10.5"), DiskRead_BytesPerSec = E("20"), Avg_DiskWrite_PerSec = E("0.1"), Avg_DiskRead_PerSec = E("0.2"),
                SystemCalls_ByCPU_PerSec = E("300"), RAM_Performing_Critical = E("False"), CPU_Performing_Critical = E("true"), System_Performing_Critical = E("False"),
                Percent_RAM_Used = E("55.5"), RAM_Used = E("4000"), Total_SYS_RAM_In_Bytes = E("8000000000"), Total_SYS_RAM_In_MB = E("8000"), Available_RAM = E("4000"), Current_CPU_Usage = E("12.5"),
            };
        }

        [Fact]
        public async Task ApiCheckAnswersOne()
        {
            // The health route is a GET whose body is compared as plain, unencrypted text.
            Assert.Equal("1", await Client.GetStringAsync("settings/apicheck"));
        }

        [Fact]
        public void RequestWithoutHeaderCredentialsIsRefused()
        {
            Assert.Equal(Tuple.Create("error", "Inavalid header authentication"), Post("settings/allsettings", new BLLAppsettings { clientpcname = E(pc) }, NewClient(false)));
        }

        [Fact]
        public void AllSettingsGivesThePcsSettingsWithTheFtpPasswordDecrypted()
        {
            // The FTP password is stored as strSmartEncrypt gives it, with the FTP user name as
            // second argument, and the route must answer it in plain form.
            Scalar("INSERT INTO dbo.\"SM_SETTINGS\" (\"CLIENT_NAME\", \"FTP_SERVERNAME\", \"FTP_USERNAME\", \"FTP_PASSWORD\", \"FTP_PATH\", \"IS_FTP\") VALUES (@p0, 'ftp.local', 'ftpuser', @p1, '/up', 1)",
                pc, CommonClass.strSmartEncrypt("s3cret", "ftpuser"));
            var answer = Post("settings/allsettings", new BLLAppsettings { clientpcname = E(pc) });
            var settings = JObject.Parse(answer.Item2);
            Assert.Equal("success", answer.Item1);
            Assert.Equal(pc, (string)settings["CLIENT_NAME"]);
            Assert.Equal("s3cret", (string)settings["FTP_PASSWORD"]);

            // An unknown PC still answers success, with JSON null as its data.
            Assert.Equal(Tuple.Create("success", "null"), Post("settings/allsettings", new BLLAppsettings { clientpcname = E("unknown " + pc) }));
        }

        [Fact]
        public void IsFtpUploadReadyGivesTheIsFtpSettingOrZero()
        {
            Scalar("INSERT INTO dbo.\"SM_SETTINGS\" (\"CLIENT_NAME\", \"IS_FTP\") VALUES (@p0, 3)", pc);
            // IS_FTP passes through as stored, 3 here, not reduced to 0 or 1.
            Assert.Equal(Tuple.Create("success", "3"), Post("settings/isftpuploadready", new BLLAppsettings { clientpcname = E(pc) }));
            // A PC with no settings row answers error with 0, the value isftpuploadready gives
            // when no row is found.
            Assert.Equal(Tuple.Create("error", "0"), Post("settings/isftpuploadready", new BLLAppsettings { clientpcname = E("unknown " + pc) }));
        }

        [Fact]
        public void SendFtpStatusStoresOneRowEach()
        {
            var statuses = new List<BLLFTPStatus>
            {
                new BLLFTPStatus { CLIENT_PCNAME = E(pc), FILE_NAME = E("a.mp4"), STATUS = E("done") },
                new BLLFTPStatus { CLIENT_PCNAME = E(pc), FILE_NAME = E("b.mp4"), STATUS = E("failed") },
            };
            // The data is the bare row count 2, unquoted, unlike the string counts of the manage
            // routes.
            Assert.Equal(Tuple.Create("success", "2"), Post("settings/sendftpstatus", statuses));
            Assert.Equal("failed", Scalar("SELECT \"STATUS\" FROM dbo.\"TR_FTP_STATUS\" WHERE \"CLIENT_PCNAME\" = @p0 AND \"FILE_NAME\" = 'b.mp4'", pc));
        }

        [Fact]
        public void AddClientPcAddsThePcOnceAndUpdatesItsRow()
        {
            string id = AddClientPc("mic");
            Assert.Equal(id, AddClientPc("headset"));
            // The id is a JSON value, so it is parsed before long.Parse; the second call must have
            // updated AUDIO_DEVICE in place.
            Assert.Equal("headset", Scalar("SELECT \"AUDIO_DEVICE\" FROM dbo.\"SM_CLIENT_PC\" WHERE \"CLIENT_ID\" = @p0", long.Parse(JToken.Parse(id).ToString())));
        }

        [Fact]
        public void AddClientPcUsageStoresTheDrivesAndUsageAndUpdatesThemOnTheNextReport()
        {
            AddClientPc("mic");
            Assert.Equal(Tuple.Create("success", "1"), Post("manage/AddClientPCusage", Usage(pc, "100")));
            Assert.Equal(Tuple.Create("success", "1"), Post("manage/AddClientPCusage", Usage(pc, "50")));
            const string pcId = "(SELECT \"CLIENT_ID\" FROM dbo.\"SM_CLIENT_PC\" WHERE \"CLIENT_NAME\" = @p0)";
            // Two reports leave one drive row holding the later free space, 50, which reads back
            // with two decimals.
            Assert.Equal("1 50.00", Scalar("SELECT count(*) || ' ' || max(\"AVAILABLEFREESPACE\") FROM dbo.\"SM_DISKINFO\" WHERE \"FK_CLIENT_PC\" = " + pcId, pc));
            // bool_and cast to text and capitalised turns PostgreSQL's true into True.
            Assert.Equal("1 True", Scalar("SELECT count(*) || ' ' || initcap(bool_and(\"CPU_PERFORMING_CRITICAL\")::text) FROM dbo.\"SM_DISK_USAGE\" WHERE \"FK_CLIENT_PC\" = " + pcId, pc));
        }

        [Fact]
        public void AddClientPcUsageOfAnUnknownPcAnswersError()
        {
            // A report for a PC that was never registered answers error with -999.
            Assert.Equal(Tuple.Create("error", "-999"), Post("manage/AddClientPCusage", Usage("unknown " + pc, "100")));
        }

        [Fact]
        public void UpdateChecksumInsertsThenUpdatesTheValue()
        {
            // PARAM and VALUE go unencrypted, and the count comes back as a quoted JSON string.
            Assert.Equal(Tuple.Create("success", "\"1\""), Post("manage/updatechecksum", new BLLReseptionDesck { clientpcname = E(pc), PARAM = "exe", VALUE = "v1" }));
            Assert.Equal(Tuple.Create("success", "\"1\""), Post("manage/updatechecksum", new BLLReseptionDesck { clientpcname = E(pc), PARAM = "exe", VALUE = "v2" }));
            // string_agg over all the PC's rows gives v2 alone, so the second call updated the row
            // instead of adding one.
            Assert.Equal("v2", Scalar("SELECT string_agg(\"VALUE\", ',') FROM dbo.\"TM_RESEPTION_CHECKSUM\" WHERE \"CLIENT_PCNAME\" = @p0", pc));
        }

        [Fact]
        public void InsertQueueDetailsStoresTheQueueAndAnswersItsId()
        {
            var queue = new BLLQueuedetails
            {
                SECURITYCODE = E("SC1"), cLIENT_PCNAME = E(pc), cREATE_DATE = E("2026-12-13 10:00:00"), sTART_TIME = E("2026-12-13 10:00:00"), eND_TIME = E("2026-12-13 10:05:00"),
                PC_LOGIN_NAME = E("user1"), REF_QUEUE_ID = E("42"), sTATUS = E("1"), SR_STATUS = E("0"), XMLRefrence = E("queue.xml"),
            };
            var answer = Post("manage/InsertQueueDetails", queue);
            Assert.Equal("success", answer.Item1);
            // The answer's data is the new QUEUE_MASTER_INNER_ID; REF_QUEUE_ID posted as 42 reads
            // back as 42.00.
            Assert.Equal("42.00 2026-12-13 10:05:00", Scalar("SELECT \"REF_QUEUE_ID\" || ' ' || \"eND_TIME\" FROM dbo.\"TR_QUEUE_MASTER\" WHERE \"QUEUE_MASTER_INNER_ID\" = @p0 AND \"cLIENT_PCNAME\" = @p1",
                long.Parse(JToken.Parse(answer.Item2).ToString()), pc));
        }

        [Fact]
        public void InsertLogFilesStoresOneRowEachAndAnswersTheirIds()
        {
            var logs = new[] { "v1.mp4", "v2.mp4" }.Select(file => new BLLMediaLogs { CLIENT_PCNAME = E(pc), REF_QUEUE_ID = E("7"), FILE_NAME = E(file) }).ToList();
            var answer = Post("manage/insertLogFiles", logs);
            Assert.Equal("success", answer.Item1);
            var ids = JArray.Parse(answer.Item2).Select(id => (long)id).ToArray();
            // ANY(@p0) binds the id array as a PostgreSQL array; ordering by ID shows the ids grew
            // in posting order.
            Assert.Equal("v1.mp4,v2.mp4", Scalar("SELECT string_agg(\"FILE_NAME\", ',' ORDER BY \"ID\") FROM dbo.\"TR_MEDIA_LOGS\" WHERE \"ID\" = ANY(@p0) AND \"CLIENT_PCNAME\" = @p1", ids, pc));
        }

        [Fact]
        public void InsertViolationsStoresOneRowEach()
        {
            var violations = new List<BLLViolation> { new BLLViolation { CLIENT_PCNAME = E(pc), REF_QUEUE_ID = E("7"), VIOLATION = E("no face") } };
            // One violation gives the count as the JSON string "1".
            Assert.Equal(Tuple.Create("success", "\"1\""), Post("manage/InsertTViolations", violations));
            Assert.Equal("no face", Scalar("SELECT \"VIOLATION\" FROM dbo.\"TR_VIOLATION\" WHERE \"CLIENT_PCNAME\" = @p0", pc));
        }

        [Fact]
        public void InsertErrorLogStoresOneRowEach()
        {
            var errors = new List<BLLErrorLog> { new BLLErrorLog { CLIENT_PCNAME = E(pc), ERROR_MSG = E("disk full"), METHOD_NAME = E("Upload") } };
            // Message and method name read back together, both decrypted.
            Assert.Equal(Tuple.Create("success", "\"1\""), Post("manage/InsertErrorLog", errors));
            Assert.Equal("disk full Upload", Scalar("SELECT \"ERROR_MSG\" || ' ' || \"METHOD_NAME\" FROM dbo.\"TR_ERROR_LOG\" WHERE \"CLIENT_PCNAME\" = @p0", pc));
        }
    }
}
