namespace MileRen
{
    public partial class SKCom
    {
        #region ==========static==========
        /// <summary>
        /// Adds the instance to the pool and attaches the static handlers to its broker objects, so
        /// every event of those objects fans out to all members.
        /// </summary>
        private static void SignIn(SKCom com)
        {
            lock (_COM_LOCK)
            {
                _COM_POOL.Add(com);
            }

            com._orderLib.OnAccount += OnAccount;
            com._orderLib.OnAsyncOrder += OnAsyncOrder;
            com._orderLib.OnRealBalanceReport += OnRealBalanceReport;
            com._orderLib.OnOpenInterestWithDetails += OnOpenInterestWithDetails;
            com._orderLib.OnOverseaFutureOpenInterestWithDetails += OnOverseaFutureOpenInterestWithDetails;
            com._orderLib.OnStopLossReport += OnStopLossReport;
            com._orderLib.OnOverseaFuture += OnOverseaFuture;
            com._orderLib.OnOverseaOption += OnOverseaOption;
            com._replyLib.OnComplete += OnComplete;
            com._replyLib.OnReplyMessage += OnReplyMessage;
            com._replyLib.OnReplyClear += OnReplyClear;
            com._replyLib.OnNewData += OnNewData;
            com._replyLib.OnSolaceReplyConnection += OnSolaceReplyConnection;
            com._replyLib.OnSolaceReplyDisconnect += OnSolaceReplyDisconnect;
            com._replyLib.OnReplyClearMessage += OnReplyClearMessage;
        }

        /// <summary>
        /// Detaches the static handlers from the instance's broker objects and takes it out of the
        /// pool, so it neither relays nor receives events any more.
        /// </summary>
        private static void SignOut(SKCom com)
        {
            com._orderLib.OnAccount -= OnAccount;
            com._orderLib.OnAsyncOrder -= OnAsyncOrder;
            com._orderLib.OnRealBalanceReport -= OnRealBalanceReport;
            com._orderLib.OnOpenInterestWithDetails -= OnOpenInterestWithDetails;
            com._orderLib.OnOverseaFutureOpenInterestWithDetails -= OnOverseaFutureOpenInterestWithDetails;
            com._orderLib.OnStopLossReport -= OnStopLossReport;
            com._orderLib.OnOverseaFuture -= OnOverseaFuture;
            com._orderLib.OnOverseaOption -= OnOverseaOption;
            com._replyLib.OnComplete -= OnComplete;
            com._replyLib.OnReplyMessage -= OnReplyMessage;
            com._replyLib.OnReplyClear -= OnReplyClear;
            com._replyLib.OnNewData -= OnNewData;
            com._replyLib.OnSolaceReplyConnection -= OnSolaceReplyConnection;
            com._replyLib.OnSolaceReplyDisconnect -= OnSolaceReplyDisconnect;
            com._replyLib.OnReplyClearMessage -= OnReplyClearMessage;

            lock (_COM_LOCK)
            {
                _COM_POOL.Remove(com);
            }
        }
        #endregion ==========static==========
    }
}
