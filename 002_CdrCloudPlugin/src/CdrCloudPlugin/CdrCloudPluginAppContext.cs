/*
 * Binding context for the main panel. It holds texts about the selected plugin, Visibility flags
 * for ads, login, registration, payment, version support and guides, the current group's name and
 * flags, the plugin's language and the groups it belongs to. Bound views update only when code
 * raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace CdrCloudPlugin;

public class CdrCloudPluginAppContext : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    private string pluginDescriptionTitle;
    private string pluginName;
    private string pluginActionText;
    private string pluginActionGuideText;
    private string pluginActionGuideUrl;
    private string pluginPurchaseText;

    private Visibility hasPluginAdsVisibility;
    private Visibility pluginAdsVisibility;
    private Visibility pluginUnregisterVisibility;
    private Visibility pluginUnloginVisibility;
    private Visibility memberNonPaymentVisibility;
    private Visibility noSupportVersionVisibility;
    private Visibility guideUrlVisibility;
    
    private string groupName;
    private Visibility groupTutorialVisibility;
    private Visibility groupFavVisibility;

    private string pluginProgrammingLanguage;
    private List<MemberCdrCloudPluginGroupDto> belongList;
}
