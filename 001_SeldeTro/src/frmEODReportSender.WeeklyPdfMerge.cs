/*
 * Builds weekly report PDFs for the date range chosen on the form and packs them into zip files
 * under the selected save folder. The click handler splits the range into weeks with
 * GetWeekRanges, then for each week calls either the per-user snapshot path or the summary path,
 * depending on which radio button is checked, and advances the progress bar. The snapshot path
 * renders each user's HTML through ReportService and adds the PDF to a per-user zip via
 * AddFile2Zip. The summary path renders with HtmlToPdf and writes a new zip for each period. Both
 * paths return null once _progressForm is disposed and throw when _cancellationTokenSource is
 * cancelled; the handler catches that, resets the controls, and otherwise opens the first zip
 * produced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SautinSoft;
using static System.Net.Mime.MediaTypeNames;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Runs on the UI thread, and each await lets the form repaint between weeks. Only
        /// OperationCanceledException is caught here; both generators raise it at their start and
        /// Task.Delay raises it between weeks, so a cancel takes effect at a week boundary.
        /// </summary>
        private async void btnLoadWeekly_Click(object sender, EventArgs e)
        {
            // 날짜 범위 정하기
            DateTime startDate = dtpStartDate.Value.Date;
            // Both values are cut to midnight so the check below compares calendar days; a
            // same-day range passes.
            DateTime endDate = dtpEndDate.Value.Date;

            // 날짜 유효성 검사
            if (endDate < startDate)
            {
                MessageBox.Show("From is greater than Toor To is less than From.");
                // Returns before any work, so the progress bar keeps its previous state.
                this.dtpStartDate.Focus();
                return;
            }

            // WeeK 단위로 자르기
            var weekRanges = GetWeekRanges(startDate, endDate);

            // 진행 상태바에 전체 진행 갯수 정해주기
            progressBar1.Maximum = weekRanges.Count;
            progressBar1.Value = 0;

            // Value was just set to 0, so the bar always starts in marquee mode until the first
            // week finishes.
            if (progressBar1.Value == 0)
            {
                progressBar1.Style = ProgressBarStyle.Marquee;
            }

            // Collects one zip path per week; weeks that return null or empty (no save folder,
            // progress form closed, no radio button checked) are skipped.
            List<string> zipFiles = new List<string>();

            try
            {
                foreach (var range in weekRanges)
                {
                    string zipFilePath = null;

                    if (rbWeeklySnapshot.Checked)
                    {
                        // In snapshot mode the returned path is the zip of the last user processed
                        // for that week.
                        zipFilePath = await GenerateWeeklySnapshotAsync(range.Start, range.End, this._cancellationTokenSource.Token);
                    }
                    else if (rbOverallSummary.Checked)
                    {
                        // In multi-week summary mode this call ignores range.Start and range.End
                        // and works out its own periods from ddlWeekCount.
                        zipFilePath = await GenerateOverallSummaryAsync(range.Start, range.End, this._cancellationTokenSource.Token);
                    }

                    if (!string.IsNullOrEmpty(zipFilePath))
                    {
                        zipFiles.Add(zipFilePath);
                    }

                    // 진행 상태 바 표시 해주기
                    progressBar1.Value += 1;
                    // After the first week the bar shows counts: with 3 weeks, Maximum is 3 and
                    // Value steps 1, 2, 3.
                    progressBar1.Style = ProgressBarStyle.Continuous;

                    // The short pause gives the UI time to repaint and is a second point where
                    // cancellation is observed.
                    await Task.Delay(100, this._cancellationTokenSource.Token);
                }

                // zip 파일이 생성되었을 때
                if (zipFiles.Count >= 1)
                {
                    // zip 파일을 바로 열어준다.
                    try
                    {
                        // Only the first week's zip is opened, and UseShellExecute hands it to
                        // whatever program the shell associates with .zip.
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = zipFiles[0], // 파일 경로 또는 URL
                            UseShellExecute = true // 연결된 프로그램으로 실행
                        });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"파일을 여는 중 오류가 발생했습니다: {ex.Message}");
                    }
                }
                
            }
            catch(OperationCanceledException ex)
            {
                MessageBox.Show("The process was cancelled.");

                // cancel 실행
                CloseProgressForm();
                // The load button and user combo are re-enabled here, after a cancellation.
                this.btnLoadWeekly.Enabled = true;
                this.cmbUsers.Enabled = true;

                progressBar1.Value = 0;
                progressBar1.Style = ProgressBarStyle.Continuous;
            }
        }

        // =====================================================
        // 각 차수별 계정별 Report 생성
        // =====================================================
        // 차수별 시작일 및 종료일 추출
        private async Task<string> GenerateWeeklySnapshotAsync(DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            // Returns null without doing any work once the progress form has been closed; the
            // caller then skips this week.
            if (_progressForm.IsDisposed)
            {
                return null;
            }

            // Cancellation is checked only once, before the user list is fetched, and not again
            // between users.
            cancellationToken.ThrowIfCancellationRequested();

            string zipFilePath = null;

            // 콤보박스에서 선택된 유저를 'USERS' 리스트에 넣어준다.
            // 콤보박스에 'ALL USERS'가 선택되면 모든 USER의 리스트를 'USERS' 리스트에 넣어준다.
            var users = await GetUsers();

            // With no save folder chosen, no report is made for this week.
            if (string.IsNullOrEmpty(SaveLocationBox.SelectedPath))
            {
                return null;
            }

            // Default 경로와 파일 이름 설정
            // 지정된 경로의 폴더 생성
            string defaultPath = @Path.Combine(SaveLocationBox.SelectedPath, "PDFMerging");
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // PDFMerging.
            Directory.CreateDirectory(defaultPath);

            // The yyyyMMdd form gives eight digits, so file names sort in date order.
            var startYmd = startDate.ToString("yyyyMMdd");
            var endYmd = endDate.ToString("yyyyMMdd");

            #region 차수별 전체 유저의 Report 생성 파트
            // 각 차수별 리포트 생성 파트
            foreach (var user in users)
            {
                // The PDF name depends only on the user name and the week, so a rerun for the same
                // week targets the same file.
                string mergedPdfPath = Path.Combine(defaultPath, $"MergedPdf_SRC_PeriodReport_{user.UserName}_{startYmd}~{endYmd}.pdf");

                // The zip shares the PDF's base name; if it already exists from an earlier run,
                // AddFile2Zip adds to it instead of recreating it.
                string zipPath = Path.Combine(defaultPath, $"MergedPdf_SRC_PeriodReport_{user.UserName}_{startYmd}~{endYmd}.zip");

                // To add user's weekly report only
                string html = await BuildHtmlReport(startDate, endDate, user.UserId);

                // A new ReportService is created and disposed for each user's conversion.
                using (var rs = new ReportService())
                {
                    // เรียกใช้คำสั่ง เพื่อแปลง Html => PDF
                    rs.ReportServiceDataHtmlPackage(html, mergedPdfPath);
                }

                // ZipFile에 해당 유저 생성 리포트를 추가해준다.
                zipFilePath = AddFile2Zip(mergedPdfPath, zipPath);
            }
            #endregion

            // Only the last user's zip path is returned; with an empty user list this stays null.
            return zipFilePath;
        }

        // ==========================================================
        // 생성된 주간 Report를 Zip에 담기
        // ==========================================================
        public string AddFile2Zip(string mergedPdfPath, string zipPath)
        {
            // Returns null without touching any file once the progress form has been closed.
            if (_progressForm.IsDisposed)
            {
                return null;
            }

            // An existing zip is opened in Update mode and gains a new entry named after the PDF;
            // CreateEntry adds an entry without replacing one of the same name.
            if (File.Exists(zipPath) == true)
            {
                // File that app try to add into Zip
                FileStream fileStream = File.OpenRead(mergedPdfPath);

                // Open the existing Zip and add the file
                FileStream zipStream = new FileStream(zipPath, FileMode.Open, FileAccess.ReadWrite);
                System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(zipStream, System.IO.Compression.ZipArchiveMode.Update);
                System.IO.Compression.ZipArchiveEntry newFile = archive.CreateEntry(Path.GetFileName(mergedPdfPath));
                using (Stream stream = newFile.Open())
                    fileStream.CopyTo(stream);

                // Disposing the archive is what writes the entries and the zip's central directory
                // to the stream, so it must come before zipStream is closed.
                archive.Dispose();
                fileStream.Close();
                zipStream.Close();
            }
            else
            {
                FileStream fileStream = File.OpenRead(mergedPdfPath);

                // Create Zip after setting the 3 params below
                FileStream zipStream = new FileStream(zipPath, FileMode.Create, FileAccess.Write);
                // FileMode.Create truncates any file at zipPath, and Create mode only needs a
                // write-only stream.
                System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(zipStream, System.IO.Compression.ZipArchiveMode.Create);
                System.IO.Compression.ZipArchiveEntry newFile = archive.CreateEntry(Path.GetFileName(mergedPdfPath));
                using (Stream stream = newFile.Open())
                    fileStream.CopyTo(stream);

                archive.Dispose();
                fileStream.Close();
                zipStream.Close();
            }
            // Both branches return the same zipPath that was passed in.
            return zipPath;
        }

        // ============================================================
        // 전체 요약 Report 생성
        // =============================================================
        private async Task<string> GenerateOverallSummaryAsync(DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            // Same early exits as the snapshot path: a closed progress form or a missing save
            // folder yields null.
            if (_progressForm.IsDisposed)
            {
                return null;
            }

            cancellationToken.ThrowIfCancellationRequested();

            //콤보박스에서 선택된 유저를 'Users' 리스트에 넣어준다.
            // 콤보박스에 'ALL USERS'가 선택되면 모든 USER의 리스트를 'USERS' 리스트에 넣어준다.
            var users = await GetUsers();

            if (string.IsNullOrEmpty(SaveLocationBox.SelectedPath))
            {
                return null;
            }

            // Summaries go to their own SUMMARY_Reports folder, apart from the per-user snapshots.
            string defaultPath = @Path.Combine(SaveLocationBox.SelectedPath, "SUMMARY_Reports");
            Directory.CreateDirectory(defaultPath);

            var startYmd = startDate.ToString("yyyyMMdd");
            var endYmd = endDate.ToString("yyyyMMdd");

            #region 여러 차수를 생성하는 파트
            // Gathers the zip path for every period and user in the multi-week case; only the
            // first is opened and returned.
            List<string> zipFilePath = new List<string>();

            // 여러 차수를 생성하는 경우
            if (this.ddlWeekCount.Text != "Select")
            {
                // Any text other than "Select" that is not an integer shows an error and returns
                // null.
                if (int.TryParse(this.ddlWeekCount.Text, out int weeks))
                {
                    // The switch below tests weeks, not i, so every pass takes the same case: with
                    // weeks = 3 it computes the periods for i = 3, 2, 1 in that order. Week counts
                    // above 4 reach default and produce no files.
                    for (int i = weeks; i > 0; i--)
                    {
                        switch (weeks)
                        {
                            case 1:
                                // 이번주 월요일 - 일요일(또는 토요일?) 기준으로
                                // 스냅샷 생성 또는 전체 요약 Report 생성
                                DateTime startDateImpr1W = GetPeriodsByImportance(i).Item1;

                                // The factor 7 * ((1 * -2) + 2) is 0, so the start date from
                                // GetPeriodsByImportance(1) is kept unchanged.
                                startDateImpr1W = startDateImpr1W.AddDays(7 * ((1 * -2) + 2));
                                // The end is set to start + 6 days, replacing the Item2 that
                                // GetPeriodsByImportance returned.
                                DateTime endDateImpr1W = startDateImpr1W.AddDays(6);

                                foreach (var user in users)
                                {
                                    // Puts this user into the shared User.objAccount before its
                                    // HTML is built.
                                    User.objAccount = user;

                                    // Html 조립
                                    var htmls = await BuildHtmlReportSummary(startDateImpr1W, endDateImpr1W, user.UserId);

                                    // zipfile 생성
                                    zipFilePath.Add(ZipUsersMergedPdfFileSummary(startDateImpr1W, endDateImpr1W, htmls, defaultPath));
                                }
                                break;

                            // For 2 to 4 weeks, each period comes directly from
                            // GetPeriodsByImportance(i).
                            case 2 or 3 or 4:
                                // 기존 메소드 호출
                                var datePeriodf = GetPeriodsByImportance(i);

                                DateTime startDateImpr234W = datePeriodf.Item1;
                                DateTime endDateImpr234W = datePeriodf.Item2;

                                // ZipUsersMergedPdfFileSummary names its files from the dates
                                // alone, so every user in a period targets the same PDF and zip
                                // names.
                                foreach (var user in users)
                                {
                                    User.objAccount = user;

                                    // Html 조립
                                    var htmls = await BuildHtmlReportSummary(startDateImpr234W, endDateImpr234W, user.UserId);

                                    // Pdf >> Zip
                                    zipFilePath.Add(ZipUsersMergedPdfFileSummary(startDateImpr234W, endDateImpr234W, htmls, defaultPath));
                                }

                                break;
                            default:
                                break;
                        }
                    }

                    // The summary path opens the first zip itself here, in addition to the click
                    // handler opening the first week's zip.
                    try
                    {
                        // zip로 묶인 pdf 파일 실행
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = zipFilePath[0], // 파일 경로 또는 URL
                            UseShellExecute = true // 연결된 프로그램으로 실행
                        });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"파일을 여는 중 오류가 발생했습니다: {ex.Message}");
                    }

                    // The return value is the first collected zip path, or null when none were
                    // collected.
                    return zipFilePath.Count > 0 ? zipFilePath[0] : null;
                }
                else
                {
                    // 여러 차수를 생성하는 경우 인데 Error!
                    MessageBox.Show("Error: [FAIL] 여러 차수 생성 실패");
                    return null;
                }
            }
            else
            {
                #region 1개의 차수만 생성하는 경우

                // Html 조립 & pdf 생성
                string html = await BuildHtmlReportSummary(startDate, endDate);

                // Zip 파일 및 이름 설정
                string summaryZipPath = ZipUsersMergedPdfFileSummary(startDate, endDate, html, defaultPath);

                // The single-period case builds one HTML summary without a user id, for exactly
                // the selected range.
                return summaryZipPath;
                #endregion
            }

            #endregion 여러 차수를 생성하는 파트
        }

        #region 금주~8주 전주까지 차수 날짜 계산
        /// <summary>
        /// today is DayOfWeek as an int: Sunday is 0 and Saturday is 6. Results are built from
        /// DateTime.Now, so they keep the current time of day. For example, on a Wednesday (today =
        /// 3), case 1 gives start Now - 10 + 3 = Now - 7 and end Now + 0 = Now.
        /// </summary>
        private static (DateTime, DateTime) GetPeriodsByImportance(int impt)
        {
            int today = (int)DateTime.Now.DayOfWeek;

            switch (impt)
            {
                case 0:
                    // 0 maps to a MinValue pair.
                    return (DateTime.MinValue, DateTime.MinValue);
                case 1:
                    return (DateTime.Now.AddDays((today == 0 ? 7 : (7 + today)) * ((impt * -2) + 1)).AddDays(today == 0 ? 6 : (6 - today)), DateTime.Now.AddDays(((impt * -2) + 2) * (today == 0 ? 7 : (7 + today))));
                case 2:
                case 3:
                case 4:
                    // Cases 2 to 4 give the Sunday-to-Saturday week impt - 1 weeks back. For example,
                    // on a Wednesday case 2 gives Now - 10 through Now - 4 days.
                    return (DateTime.Now.AddDays((impt * -7) + 7).AddDays(today == 0 ? 0 : -today), DateTime.Now.AddDays((impt * -7) + 7).AddDays(today == 0 ? 6 : (6 - today)));
                case 5:
                    return (DateTime.Now.AddDays((impt * -2) + 2).AddDays(today == 0 ? 6 : (6 - today)), DateTime.Now.AddDays((impt * -2) - 5).AddDays(today == 0 ? 0 : -today));
            }

            // Inputs 0 to 5 already returned from the switch, so the first formula here is reached
            // only for negative inputs; 6 and above give a MaxValue pair.
            if (impt < 6)
                return (DateTime.Now.AddDays((impt * -2) + 2).AddDays(today == 0 ? 6 : (6 - today)), DateTime.Now.AddDays((impt * -2) + 2).AddDays(today == 0 ? -6 : (-6 - today)));
            else
                return (DateTime.MaxValue, DateTime.MaxValue);
        }
        #endregion

        // ===================================================================
        // 전체 요약 Report 생성 후, ZIP 파일 생성
        // ===================================================================
        private string ZipUsersMergedPdfFileSummary(DateTime startDate, DateTime endDate, string html, string defaultPath)
        {
            // 날짜
            var startYmd = startDate.ToString("yyyyMMdd");
            var endYmd = endDate.ToString("yyyyMMdd");

            // Report 이름
            string mergedPdfPath = Path.Combine(defaultPath, $"MergedPdf_SRC_PeriodReport_(ALLUSERS)_{startYmd}~{endYmd}.pdf");

            // 02. html를 Pdf로
            using (var renderConverter = new HtmlToPdf())
            {
                // Renders on A4 pages and marks the output as PDF/A-2b archival.
                renderConverter.PairOptionWithValue("setPageSize", "a4");
                renderConverter.PdfStandard = PdfStandard.PdfAArchival2005_2b;

                using (var pdfDocument = renderConverter.ConvertHtmlString(html))
                {
                    // The PDF is saved under a name that contains only the two dates and the
                    // (ALLUSERS) tag.
                    pdfDocument.Save(mergedPdfPath);
                }
            }

            // 대상 파일을 내용으로 하는 압축 파일 이름
            string zipPath = Path.Combine(defaultPath, $"MergedPdf_SRC_PeriodReport_ALLUSERS_{startYmd}~{endYmd}.zip");

            // zip파일 열기
            using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(zipPath, System.IO.Compression.ZipArchiveMode.Create))
            {
                // 압축 대상 파일 추가. 두번째 인자는 압축 대상 파일의 이름이 된다.
                archive.CreateEntryFromFile(mergedPdfPath, Path.GetFileName(mergedPdfPath));

                // 압축 대상 파일을 닫는다
                archive.Dispose();
            }

            // The zip name drops the parentheses that the PDF name has around ALLUSERS, and it
            // holds one entry named after the PDF.
            return zipPath;
        }
    }
}
