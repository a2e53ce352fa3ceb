namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// メール  定義クラス
    /// </summary>
    public class MLWEMailDefineClass
    {
        /// <summary>
        /// ログ表示時間 (EnvSetting.EMailLogViewTime、時間)
        /// </summary>
        public const int ENV_EMAIL_LOG_VIEW_TIME_24 = 24;
        public const int ENV_EMAIL_LOG_VIEW_TIME_120 = 120;
        public const int ENV_EMAIL_LOG_VIEW_TIME_240 = 240;
    }
}
