/*
 * Extends the shared settings view model with a language-selection handler and a read-more action
 * that opens a web page. The constructor only forwards its arguments, reordering them to match the
 * base constructor's parameter order.
 */
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.UserControls;
using Tellenor.App.Interface;
using Tellenor.Entity.Enums;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels
{
    public class TellenorSettingsViewModel : SettingsViewModel
    {
        public TellenorSettingsViewModel(IEventAggregator events, IAtomService atomService, IMixpanelService mixpanelService, UpdateViewModel updateViewModel, ICommonProperties commonProperties, CountriesConnectViewModel countriesConnectViewModel, QuickConnectViewModel QuickConnectViewModel) : base(QuickConnectViewModel, countriesConnectViewModel, events, atomService, mixpanelService, updateViewModel, commonProperties) { }

        /// <summary>
        /// Delegates straight to the base SetAppLanguage with the clicked language model.
        /// </summary>
        public void LanguageItemClicked(LanguageModel language)
        {
            SetAppLanguage(language);
        }
        public void GotoReadMore()
        {
            // Starts a process for the address string, which opens the page outside the
            // application.
            Process.Start("https://www.product-site.example/");
        }
       
    }

}
