using System;
using System.Security.Cryptography;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// メール送信記録
    /// </summary>
    public class EmailSendRecord
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        /// <summary>
        /// 送信日時
        /// </summary>
        private DateTime sentAt;

        /// <summary>
        /// 送信成功
        /// </summary>
        private bool isSuccess;

        /// <summary>
        /// メールサーバーID
        /// </summary>
        private int mailServerId;

        /// <summary>
        /// 個別サマリID(テスト用)
        /// </summary>
        private int? individualSummaryId;

        /// <summary>
        /// 週次サマリID
        /// </summary>
        private int? weeklySummaryId;

        /// <summary>
        /// パターン適用されたか
        /// </summary>
        private bool isPatternApplied;

        /// <summary>
        /// 除外設定ID
        /// </summary>
        private int? exclusionSettingId;

        /// <summary>
        /// 会社ID
        /// </summary>
        private int? companyId;

        /// <summary>
        /// テスト送信
        /// </summary>
        private bool isTestSend;
        // Members the program reads and writes on this table.
        public bool IsSent { get; set; }
        public bool IsWeeklySent { get; set; }
        public bool IsMonthlySent { get; set; }
        public int? WeekNumber { get; set; }
        public int? WeekYear { get; set; }
        public int? Month { get; set; }
        public int? MonthYear { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
