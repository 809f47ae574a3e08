using System.Windows;

namespace Jalroro.Desktop;

public partial class App : Application;
