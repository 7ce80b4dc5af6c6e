/*
 * Forwards PartnerPay calls to the Channel and caches the partner identifier given at
 * construction.
 */
namespace PlayerIOClient.Internal
{
    class PartnerPay : PlayerIOClient.PartnerPay
    {
        internal Channel Channel;
        private string currentPartner;

        public override string CurrentPartner
        {
            get { return currentPartner; }
        }

        public PartnerPay(Channel channel, string currentPartner)
        {
            Channel = channel;
            this.currentPartner = currentPartner;
        }

        public override void Trigger(string key, uint count, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PartnerPayTrigger(key, count, successCallback, errorCallback);
        }

        public override void SetTag(string partnerId, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PartnerPaySetTag(partnerId,
            () =>
            {
                // The cached partner changes only after the channel reports success, so a failed
                // SetTag leaves CurrentPartner as it was. The user's callback runs after the
                // update.
                currentPartner = partnerId;
                if (successCallback != null)
                {
                    successCallback();
                }
            },
            errorCallback);
        }
    }
}
