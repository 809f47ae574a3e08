/*
 * Hosts a WebView2 browser that shows the URL configured for the environment picked in a combo
 * box, with loading and error overlays tracking navigation state. The constructor loads the config
 * and fills the combo. Once the window has loaded, the browser core is created with a per-user
 * data folder and the first navigation runs. Changing the environment or pressing retry runs
 * navigation again, which does nothing until the core exists.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

namespace Jalroro.Desktop;

public partial class MainWindow : Window
{
    private readonly AppConfig _config;

    public MainWindow()
    {
        InitializeComponent();
        _config = AppConfig.Load();

        foreach (var environment in _config.Environments.Keys)
        {
            EnvCombo.Items.Add(environment);
        }

        // The configured default is used only if it is a key in Environments; otherwise the first
        // item is used, or null when the list is empty.
        EnvCombo.SelectedItem = _config.Environments.ContainsKey(_config.DefaultEnvironment)
            ? _config.DefaultEnvironment
            : EnvCombo.Items.Count > 0 ? EnvCombo.Items[0] : null;

        Loaded += OnWindowLoaded;
    }

    private async void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        try
        {
            var userDataFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "CostosProDesktop",
                "WebView2");
            Directory.CreateDirectory(userDataFolder);

            // Any failure while creating the environment or the core is caught below, which shows
            // the error overlay instead of letting the exception escape this async void handler.
            var environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder);
            await WebView.EnsureCoreWebView2Async(environment);
            Navigate();
        }
        catch (Exception)
        {
            ShowError();
        }
    }

    private void Navigate()
    {
        // Returns early until the core is ready, so selection changes during startup do nothing;
        // OnWindowLoaded navigates once the core exists.
        if (WebView.CoreWebView2 == null)
        {
            return;
        }

        var env = EnvCombo.SelectedItem as string;
        if (env == null)
        {
            return;
        }

        if (!_config.Environments.TryGetValue(env, out var url))
        {
            return;
        }

        ShowLoading();
        WebView.CoreWebView2.Navigate(url);
    }

    private void OnNavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
    {
        ShowLoading();
    }

    private void OnNavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
    {
        // On failure the error overlay is shown, and its retry button runs Navigate again with the
        // current selection instead of reloading.
        if (e.IsSuccess)
        {
            HideOverlays();
        }
        else
        {
            ShowError();
        }
    }

    private void OnReloadClick(object sender, RoutedEventArgs e)
    {
        if (WebView.CoreWebView2 != null)
        {
            WebView.Reload();
        }
    }

    private void OnRetryClick(object sender, RoutedEventArgs e)
    {
        Navigate();
    }

    private void OnEnvChanged(object sender, SelectionChangedEventArgs e)
    {
        Navigate();
    }

    private void ShowLoading()
    {
        LoadingOverlay.Visibility = Visibility.Visible;
        ErrorOverlay.Visibility = Visibility.Collapsed;
    }

    private void ShowError()
    {
        LoadingOverlay.Visibility = Visibility.Collapsed;
        ErrorOverlay.Visibility = Visibility.Visible;
    }

    private void HideOverlays()
    {
        LoadingOverlay.Visibility = Visibility.Collapsed;
        ErrorOverlay.Visibility = Visibility.Collapsed;
    }
}
