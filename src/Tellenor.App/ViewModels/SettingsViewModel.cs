using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using Caliburn.Micro;
using Tellenor.App.Interface;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.UserControls;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels
{
    public class SettingsViewModel : ConnectionStatus
    {
        public SettingsViewModel(QuickConnectViewModel quickConnectViewModel, CountriesConnectViewModel countriesConnectViewModel, IEventAggregator events, IAtomService atomService, IMixpanelService mixpanelService, UpdateViewModel updateViewModel, ICommonProperties commonProperties)
        {
            DisplayItemName = Resources.SettingsMenuText;
        }

        public List<LanguageModel> Languages { get; } = new List<LanguageModel> { new LanguageModel { Name = "English", Code = "en-US" } };

        public bool IsIksEnable
        {
            get => Common.UserSettings.IsIksEnable;
            set
            {
                Common.UserSettings.IsIksEnable = value;
                AtomModel.IsIksEnable = value;
                Common.SaveSettings(true);
                NotifyOfPropertyChange(() => IsIksEnable);
            }
        }

        public bool IsAutoConnect
        {
            get => Common.UserSettings.AutoConnect;
            set
            {
                Common.UserSettings.AutoConnect = value;
                Common.SaveSettings(true);
                NotifyOfPropertyChange(() => IsAutoConnect);
            }
        }

        protected void SetAppLanguage(LanguageModel language)
        {
            Settings.Default.AppLanguage = language.Code;
            Settings.Default.Save();
            Tellenor.Service.Helper.Common.AppLanguageLocale = language.Code.Split('-')[0];
            Resources.Culture = new CultureInfo(language.Code);
            Thread.CurrentThread.CurrentUICulture = Resources.Culture;
        }

        public void ShowDisconnectVPNMetroWindow(string message, string caption)
        {
            MessageBoxExtended.Show(message, caption, MessageBoxButton.OK, okButtonContent: Resources.OK);
        }
    }
}
