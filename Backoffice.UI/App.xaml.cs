using System.Windows;
using Backoffice.UI.Services;
using Backoffice.UI.ViewModels;
using Backoffice.UI.Views;
using CommunityToolkit.Mvvm.DependencyInjection;
using Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Shared.Common.Helpers;
using Shared.Ui.Interfaces;

namespace Backoffice.UI;

/// <summary>
/// Reads the connection string from appsettings.json beside the app, composes the services, creates
/// the database when missing and opens the main window.
/// </summary>
public partial class App : Application
{
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        var configuration = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json")
            .Build();

        var provider = new ServiceCollection()
            .AddDataServices(configuration.GetConnectionString("Backoffice")!)
            .AddSingleton<IMessageDialogService, MessageDialogService>()
            // Made here, on the UI thread, so it captures the dispatcher's SynchronizationContext.
            .AddSingleton<IUIThreadHelper>(new UIThreadHelper())
            .AddTransient<TraceabilityInvestigationVM>()
            .AddTransient<TraceabilityClaudeVM>()
            .AddTransient<TraceabilityInvestigationWindow>()
            .AddTransient<TraceabilityClaudeWindow>()
            .BuildServiceProvider();
        Ioc.Default.ConfigureServices(provider);

        using (var db = provider.GetRequiredService<IDbContextFactory<BackofficeDbContext>>().CreateDbContext())
        {
            db.Database.EnsureCreated();
        }

        new MainWindow().Show();
    }
}
