using System;
using System.Collections.Generic;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.PersistenceLayer;

namespace Example
{
    /// <summary>
    /// The host application's part: the product's services registered in the service locator, and a user to notify.
    /// </summary>
    public static class Host
    {
        public static void RegisterServices()
        {
            var locator = new DictionaryLocator(new Dictionary<Type, object>
            {
                { typeof(ISoMachineBasicContext), SoMachineBasicContext.Instance },
                { typeof(ICatalogueService), new CatalogueService() },
                { typeof(ICliCatalogService), new CliCatalogService() },
                { typeof(IManagementLevelService), new ManagementLevelService() },
                { typeof(ISettingsService), new SettingsService() },
                { typeof(IMetadataPersistence), new MetadataPersistence() }
            });
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        private class DictionaryLocator : ServiceLocatorImplBase
        {
            private readonly Dictionary<Type, object> _services;

            public DictionaryLocator(Dictionary<Type, object> services)
            {
                _services = services;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return _services[serviceType];
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new[] { _services[serviceType] };
            }
        }
    }

    /// <summary>
    /// Shows the service's messages on the console and answers its questions with the configured answer.
    /// </summary>
    public class ConsoleUser : INotifyUser
    {
        public QuestionResponses Answer { get; set; } = QuestionResponses.Yes;

        public List<string> Messages { get; } = new List<string>();

        public void Display(string message, InformationLevel level)
        {
            Messages.Add(message);
            Console.WriteLine("  [{0}] {1}", level, message);
        }

        public QuestionResponses Ask(string message, QuestionResponses buttons, int messageId)
        {
            Messages.Add(message);
            Console.WriteLine("  [question {0}] {1} -> {2}", messageId, message, Answer);
            return Answer;
        }
    }
}
