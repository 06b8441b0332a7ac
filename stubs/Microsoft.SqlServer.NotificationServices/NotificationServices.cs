// Stand-in for SQL Server Notification Services, which cannot be had here.
// An instance is a folder named after it in the current directory; each Add() appends
// one tab-separated line to a text file there: Subscribers.txt, SubscriberDevices.txt
// and <application>.<subscription class>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.SqlServer.NotificationServices
{
    public class NSInstance
    {
        private string folder;

        public void Initialize(string instanceName)
        {
            folder = Directory.CreateDirectory(instanceName).FullName;
        }

        // Appends the values as one line, refused when a line already starts with the first keyCount of them.
        internal void Append(string fileName, int keyCount, params string[] values)
        {
            string path = Path.Combine(folder, fileName);
            string key = string.Join("\t", values.Take(keyCount));
            if (keyCount > 0 && File.Exists(path) && File.ReadLines(path).Any(line => (line + "\t").StartsWith(key + "\t")))
            {
                throw new InvalidOperationException("Already in " + fileName + ": " + key.Replace("\t", " "));
            }
            File.AppendAllLines(path, new[] { string.Join("\t", values) });
        }
    }

    public class NSApplication
    {
        internal NSInstance Instance;
        internal string Name;

        public void Initialize(NSInstance instance, string applicationName)
        {
            Instance = instance;
            Name = applicationName;
        }
    }

    public class Subscriber
    {
        private NSInstance instance;

        public string SubscriberId { get; set; }

        public void Initialize(NSInstance instance)
        {
            this.instance = instance;
        }

        public void Add()
        {
            instance.Append("Subscribers.txt", 1, SubscriberId);
        }
    }

    public class SubscriberDevice
    {
        private NSInstance instance;

        public string SubscriberId { get; set; }
        public string DeviceName { get; set; }
        public string DeviceTypeName { get; set; }
        public string DeviceAddress { get; set; }
        public string DeliveryChannelName { get; set; }

        public void Initialize(NSInstance instance)
        {
            this.instance = instance;
        }

        public void Add()
        {
            instance.Append("SubscriberDevices.txt", 2, SubscriberId, DeviceName, DeviceTypeName, DeviceAddress, DeliveryChannelName);
        }
    }

    public class Subscription
    {
        private NSApplication application;
        private string className;
        private readonly OrderedDictionary<string, object> fields = new OrderedDictionary<string, object>();

        public string SubscriberId { get; set; }

        public void Initialize(NSApplication application, string subscriptionClassName)
        {
            this.application = application;
            className = subscriptionClassName;
        }

        public void SetFieldValue(string fieldName, object value)
        {
            fields[fieldName] = value;
        }

        public void Add()
        {
            application.Instance.Append(application.Name + "." + className + ".txt", 0,
                fields.Select(field => field.Key + "=" + field.Value).Prepend(SubscriberId).ToArray());
        }
    }
}
