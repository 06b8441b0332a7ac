/*
 * Registers three subscribers in the "Stock" Notification Services instance, gives each an email
 * device, then adds one stock-price subscription per subscriber in the "StockPrice" application.
 * Main runs the subscriber step before the subscription step because the subscriptions name those
 * subscriber ids and the device name created first. Each step initializes its own NSInstance. Each
 * step reuses one API object, changing its properties and calling Add again for each record.
 */
using Microsoft.SqlServer.NotificationServices;

namespace CreateSubscribersAndSubscriptions
{
    class Program
    {
        static void Main(string[] args)
        {
            // Runs first so the subscriber ids and "myEmailDevice" exist before subscriptions
            // refer to them.
            CreateSubscribers();
            CreateSubscriptions();
        }

        private static void CreateSubscribers()
        {
            #region Get the NSInstance
            NSInstance nsInst = new NSInstance();
            nsInst.Initialize("Stock");
            #endregion

            #region Create 3 subscribers
            // Each Add registers whatever SubscriberId is set at that moment.
            Subscriber objSub = new Subscriber();
            objSub.Initialize(nsInst);

            objSub.SubscriberId = "subscriber1";
            objSub.Add();
            objSub.SubscriberId = "subscriber2";
            objSub.Add();
            objSub.SubscriberId = "subscriber3";
            objSub.Add();
            #endregion

            #region Create a device (email) for each
            SubscriberDevice sd = new SubscriberDevice();
            sd.Initialize(nsInst);

            // These three values are set once and kept for all three Add calls; only SubscriberId
            // and DeviceAddress change per subscriber.
            sd.DeviceTypeName = "Email";
            sd.DeviceName = "myEmailDevice";
            sd.DeliveryChannelName = "EmailChannel";

            sd.SubscriberId = "subscriber1";
            sd.DeviceAddress = "subscriber1@mail.example";
            sd.Add();

            sd.SubscriberId = "subscriber2";
            sd.DeviceAddress = "subscriber2@mail.example";
            sd.Add();

            sd.SubscriberId = "subscriber3";
            sd.DeviceAddress = "subscriber3@mail.example";
            sd.Add();
            #endregion
        }

        private static void CreateSubscriptions()
        {
            #region Get the NSInstance, the NSApplication and the Subscription object
            NSInstance nsInst = new NSInstance();
            nsInst.Initialize("Stock");

            NSApplication objAppln = new NSApplication();
            objAppln.Initialize(nsInst, "StockPrice");

            Subscription objSubscription = new Subscription();
            objSubscription.Initialize(objAppln, "StockPriceSubscriptions");
            #endregion

            #region Create 3 subscriptions
            // Specify the subscriber device
            objSubscription.SetFieldValue("DeviceName", "myEmailDevice");

            // Specify the subscriber locale
            objSubscription.SetFieldValue("SubLocale", "en");

            // Specify the Subscriber Id for the Subscription object
            // by using the 'SubscriberId' property
            objSubscription.SubscriberId = "subscriber1";

            // Specify the remaining 2 columns in the subscription class
            objSubscription.SetFieldValue("RicCode", "IBM");
            objSubscription.SetFieldValue("ExchangeCode", "NYSE");
            // The trigger value is passed as a number rather than a string.
            objSubscription.SetFieldValue("TriggerVal", 119);
            objSubscription.Add();

            // The object can now be re-used for a 2nd subscription
            objSubscription.SubscriberId = "subscriber2";
            // DeviceName and SubLocale are not set again, so this subscription keeps
            // "myEmailDevice" and "en" from the first one.
            objSubscription.SetFieldValue("RicCode", "SUNW");
            objSubscription.SetFieldValue("ExchangeCode", "NASDAQ");
            objSubscription.SetFieldValue("TriggerVal", 7);
            objSubscription.Add();

            // Set new values for a 3rd subscription
            objSubscription.SubscriberId = "subscriber3";
            // Only the third subscription switches the locale to "sv"; DeviceName still carries
            // over.
            objSubscription.SetFieldValue("SubLocale", "sv");
            objSubscription.SetFieldValue("RicCode", "MSFT");
            objSubscription.SetFieldValue("ExchangeCode", "NYSE");
            objSubscription.SetFieldValue("TriggerVal", 52);
            objSubscription.Add();
            #endregion
        }

    }
}
