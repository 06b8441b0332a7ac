/*
 * Runs the program's entry point in a fresh temporary folder and checks the text files written
 * under its Stock instance folder: three subscribers, three email devices and three stock price
 * subscriptions.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace CreateSubscribersAndSubscriptions.Tests
{
    public class ProgramTests
    {
        // Runs Main in a new empty folder; returns the lines of one file of the Stock instance.
        private static string[] RunAndRead(string fileName)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // A new empty folder per run matters because appending a subscriber or device whose
            // key is already in the file throws.
            Directory.SetCurrentDirectory(folder);
            Assembly.Load("CreateSubscribersAndSubscriptions").EntryPoint.Invoke(null, new object[] { new string[0] });
            return File.ReadAllLines(Path.Combine(folder, "Stock", fileName));
        }

        [Fact]
        public void AddsThreeSubscribersEachWithAnEmailDevice()
        {
            Assert.Equal(new[] { "subscriber1", "subscriber2", "subscriber3" }, RunAndRead("Subscribers.txt"));
            // The relative path resolves because RunAndRead left the current directory set to the
            // run's folder.
            string[] devices = File.ReadAllLines(Path.Combine("Stock", "SubscriberDevices.txt"));
            Assert.Equal(3, devices.Length);
            Assert.Equal("subscriber2\tmyEmailDevice\tEmail\tsubscriber2@mail.example\tEmailChannel", devices[1]);
        }

        [Fact]
        public void AddsThreeStockPriceSubscriptions()
        {
            string[] subscriptions = RunAndRead("StockPrice.StockPriceSubscriptions.txt");
            Assert.Equal(3, subscriptions.Length);
            // Each subscription line is the subscriber id, then field=value pairs in the order the
            // fields were first set.
            Assert.Equal("subscriber2\tDeviceName=myEmailDevice\tSubLocale=en\tRicCode=SUNW\tExchangeCode=NASDAQ\tTriggerVal=7", subscriptions[1]);
            Assert.Equal("subscriber3\tDeviceName=myEmailDevice\tSubLocale=sv\tRicCode=MSFT\tExchangeCode=NYSE\tTriggerVal=52", subscriptions[2]);
        }
    }
}
