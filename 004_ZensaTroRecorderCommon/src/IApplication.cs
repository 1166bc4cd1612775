namespace ZensaTro.Recorder.Common
{
    /// <summary>
    /// アプリケーションの．コントロールのために．
    /// </summary>
    public interface IApplication
    {

        /// <summary>
        /// アプリケーションの起動処理
        /// </summary>
        void Start();
        /// <summary>
        /// アプリケーションの終了処理
        /// </summary>
        void Stop();
    }
}
