/*
 * Backs a launcher page that talks to an update service over gRPC and starts the LanmemexQ program
 * for a chosen environment. The constructor starts two background tasks. One fills Environments.
 * The other streams server notifications into Source until Dispose cancels it. Picking an
 * environment refreshes which commands are available and reloads Updates, and picking an update
 * enables InstallUpdate, which asks the service to install that package. StartMidetra compares the
 * environment's database id with the one stored in a local JSON file. On a mismatch it rewrites
 * the file and restarts a running LanmemexQ; on a match it reuses the running instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Launcher.Helpers;
using Microsoft.UI.Xaml.Media;
using TelnoRix;
using TelnoRix.UpdateServiceFrontendProtocol;
using UpdateServiceFrontEndProtocol;
using Environment = TelnoRix.UpdateServiceFrontendProtocol.Environment;

namespace Launcher.ViewModels;

public class NotificationViewModel : ObservableRecipient, IDisposable
{
    private readonly UpdateServiceClientService frontendClient;
    private bool disposedValue;
    private PosEnvironment selectedEnvironment;
    private Update selectedUpdate;
    private IFileSystem _fileSystem;

    /// <summary>
    /// Win32 ShowWindow command value that restores a minimized window to its previous size and
    /// position.
    /// </summary>
    private const int SW_RESTORE = 9;

    [DllImport("User32.dll")]
    private static extern bool SetForegroundWindow(IntPtr handle);

    [DllImport("User32.dll")]
    private static extern bool ShowWindow(IntPtr handle, int nCmdShow);

    [DllImport("User32.dll")]
    private static extern bool IsIconic(IntPtr handle);

    /// <summary>
    /// SetProperty returns false for an equal value, so only a different environment triggers
    /// SwitchEnvironment; assigning the same instance again does nothing.
    /// </summary>
    public PosEnvironment SelectedEnvironment
    {
        get => selectedEnvironment;
        set
        {
            if (SetProperty(ref selectedEnvironment, value))
            {
                SwitchEnvironment();
            }
        }
    }
    /// <summary>
    /// Raising CanExecuteChanged here is what enables or disables installing, since the predicate
    /// of InstallUpdate checks only SelectedUpdate.
    /// </summary>
    public Update SelectedUpdate
    {
        get => selectedUpdate;
        set
        {
            if (SetProperty(ref selectedUpdate, value))
                InstallUpdate.NotifyCanExecuteChanged();
        }
    }
    public IRelayCommand CheckUpdates { get; }
    public IRelayCommand InstallUpdate { get; }
    public IRelayCommand StartMidetra { get; }
    public ObservableCollection<NotificationItem> Source { get; } = new ObservableCollection<NotificationItem>();
    public ObservableCollection<PosEnvironment> Environments { get; } = new ObservableCollection<PosEnvironment>();
    public ObservableCollection<Update> Updates { get; } = new ObservableCollection<Update>();
    /// <summary>
    /// Cancelled in Dispose to stop the notification loop that the constructor starts.
    /// </summary>
    private readonly CancellationTokenSource cancelReceiver = new CancellationTokenSource();

    public NotificationViewModel(UpdateServiceClientService frontendClient)
    {
        _fileSystem = App.Container.Resolve<IFileSystem>();
        this.frontendClient = frontendClient;
        // Both tasks are discarded rather than awaited, so the constructor returns while they run
        // and their results arrive through the observable collections.
        _ = LoadEnvironmentsAsync();
        _ = ReceiveNotifications(cancelReceiver.Token);
        CheckUpdates = new AsyncRelayCommand(() => LoadUpdatesAsync(), () => selectedEnvironment is not null);
        InstallUpdate = new AsyncRelayCommand(() => StartUpdate(), () => SelectedUpdate is not null);
        StartMidetra = new RelayCommand(() => DoStartMidetra(), () => CanStartMidetra());
    }

    /// <summary>
    /// Re-evaluated whenever SwitchEnvironment raises CanExecuteChanged on StartMidetra, so the
    /// button follows the selected environment.
    /// </summary>
    private bool CanStartMidetra()
    {
        //if the user has not selected an environment
        if (SelectedEnvironment is null)
            return false;

        //if the midetra binaries are not present at the selected environments binary directory
        return _fileSystem.File.Exists(_fileSystem.Path.Combine(SelectedEnvironment.BinPath, "LanmemexQ.exe"));
    }

    private void DoStartMidetra()
    {
        //1. check equality of databaseId in user.dat and the databaseId of environment
        //2. if false, 
        //      write new databaseId in user.dat
        // 
        //      close the running LanmemexQ instance
        //  
        //      start LanmemexQ binary at bin path
        //3. if true, 
        //      if LanmemexQ is running, bring to front
        //      else, start

        var userDat = GetUserDat();
        Process[] lanmemexQInstances;

        // Matching id means a running LanmemexQ can be reused, so it is shown rather than
        // restarted; only the first process returned for the name is considered.
        if (userDat.LastUsedDatabase == SelectedEnvironment.DatabaseId)
        {
            lanmemexQInstances = Process.GetProcessesByName("LanmemexQ");
            if (lanmemexQInstances.Length > 0)
            {
                BringToFront(lanmemexQInstances[0]);
                lanmemexQInstances[0].Dispose();
                return;
            }

            // No instance is running, so one is started from the environment's bin directory;
            // disposing the returned Process handle releases the handle only and leaves the
            // program running.
            Process.Start(_fileSystem.Path.Combine(SelectedEnvironment.BinPath, "LanmemexQ.exe"))?.Dispose();
            return;
        }

        // On a mismatch the id is saved first, so the file already holds the new id when the
        // program is started again below.
        userDat.LastUsedDatabase = SelectedEnvironment.DatabaseId;
        SaveUserDat(userDat);
        lanmemexQInstances = Process.GetProcessesByName("LanmemexQ");
        if (lanmemexQInstances.Length > 0)
        {
            // Asks the first running instance to close and waits for it; the new instance is
            // started afterwards whether or not the old one has exited.
            TryTerminate(lanmemexQInstances[0]);
            lanmemexQInstances[0].Dispose();
        }

        Process.Start(_fileSystem.Path.Combine(SelectedEnvironment.BinPath, "LanmemexQ.exe"))?.Dispose();
    }

    /// <summary>
    /// CloseMainWindow sends a close request to the main window instead of killing the process, and
    /// WaitForExit caps the wait at 5000 ms; its result is ignored.
    /// </summary>
    private void TryTerminate(Process process)
    {
        process.CloseMainWindow();
        process.WaitForExit(5000);
    }

    private static void BringToFront(Process process)
    {
        // Get the main window handle
        var handle = process.MainWindowHandle;

        // Check if the window is minimized
        if (IsIconic(handle))
        {
            // Restore the window if it's minimized
            ShowWindow(handle, SW_RESTORE);
        }

        // Bring the window to the foreground
        SetForegroundWindow(handle);
    }

    /// <summary>
    /// Returns a fresh UserDatabaseDat when the file is missing or holds JSON null; malformed JSON
    /// makes JsonSerializer throw.
    /// </summary>
    private UserDatabaseDat GetUserDat()
    {
        var filename = GetUserDatFilename();
        if (!_fileSystem.File.Exists(filename))
            return new UserDatabaseDat();
        using Stream stream = _fileSystem.File.Open(filename, FileMode.Open, FileAccess.Read);
        return JsonSerializer.Deserialize<UserDatabaseDat>(stream) ?? new UserDatabaseDat();
    }

    private void SaveUserDat(UserDatabaseDat userDat)
    {
        var filename = GetUserDatFilename();
        // Creates the LanmemexQ folder under local application data if it is absent, because
        // File.Open with FileMode.Create does not create directories.
        _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(filename)!);
        using Stream stream = _fileSystem.File.Open(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
        JsonSerializer.Serialize(stream, userDat);
    }

    /// <summary>
    /// Resolves to LanmemexQ\database.dat under the local application data folder, the one path
    /// shared by GetUserDat and SaveUserDat.
    /// </summary>
    private string GetUserDatFilename()
    {
        return _fileSystem.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "LanmemexQ", "database.dat");
    }

    /// <summary>
    /// Sends the selected environment id together with the package id of the selected update; the
    /// response is not inspected.
    /// </summary>
    private async Task StartUpdate()
    {
        await frontendClient.InstallUpdateAsync(new InstallUpdateRequest()
        {
            EnvironmentId = SelectedEnvironment.Id,
            SoftwarePackageId = SelectedUpdate.Package.Id
        });
    }

    private async Task LoadEnvironmentsAsync()
    {
        var environmentsResponse = await frontendClient.GetEnvironmentsAsync(new Empty());
        foreach (Environment environment in environmentsResponse.Environments)
        {
            // Entries with an id of 0 or below are skipped, so for ids 0 and 4 only environment 4
            // appears in the list.
            if (environment.EnvironmentId > 0)
                Environments.Add(new PosEnvironment()
                {
                    Id = environment.EnvironmentId,
                    Name = environment.Name,
                    DatabaseId = environment.DatabaseUuid.ToGuid(),
                    BinPath = environment.MidetraBinPath
                });
        }
    }

    /// <summary>
    /// Reads the server stream until it ends or the token is cancelled. ConfigureAwait(true)
    /// resumes each iteration on the captured context, so Source is changed on the UI thread when
    /// the constructor ran there.
    /// </summary>
    private async Task ReceiveNotifications(CancellationToken cancellationToken)
    {
        using AsyncServerStreamingCall<Notification> notificationStream = frontendClient.GetNotifications(new Empty());
        while (await notificationStream.ResponseStream.MoveNext(cancellationToken).ConfigureAwait(true))
        {
            Notification notification = notificationStream.ResponseStream.Current;
            switch (notification.NotifyCase)
            {
                // Only message notifications add an item to Source; progress and any other case
                // are read and dropped.
                case Notification.NotifyOneofCase.Message:
                    Source.Add(new NotificationItem()
                    { Message = notification.Message.Message });
                    break;
                case Notification.NotifyOneofCase.Progress:
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Runs on every environment change: it refreshes the two commands that depend on the
    /// selection, then reloads the update list without waiting for it.
    /// </summary>
    private void SwitchEnvironment()
    {
        CheckUpdates.NotifyCanExecuteChanged();
        StartMidetra.NotifyCanExecuteChanged();
        _ = LoadUpdatesAsync();
    }
    private async Task LoadUpdatesAsync()
    {
        // Clearing the selection first disables InstallUpdate, so an update from the previous
        // environment cannot stay selected.
        SelectedUpdate = null;
        Updates.Clear();
        if (SelectedEnvironment is null)
            return;
        // GetAvailableUpdates is called without await, so Updates is filled before this method
        // returns.
        AvailableUpdatesResponse updates = frontendClient.GetAvailableUpdates(new AvailabeUpdatesRequest() { EnvironmentId = SelectedEnvironment.Id });
        MapUpdatesToObservableList(updates.Updates);
    }

    /// <summary>
    /// Appends one Update per server entry in server order, converting its package with MapPackage
    /// and copying both version values.
    /// </summary>
    private void MapUpdatesToObservableList(RepeatedField<AvailablePackageUpdate> updates)
    {
        foreach (var update in updates)
        {
            Updates.Add(new Update()
            {
                Package = MapPackage(update.Package),
                AvailableVersion = update.AvailableVersion,
                CurrentVersion = update.CurrentVersion
            });
        }
    }

    /// <summary>
    /// Copies the package fields one to one into the view-side Package, with PackageType becoming
    /// Type.
    /// </summary>
    private Package MapPackage(SoftwarePackage package)
    {
        return new Package()
        {
            Id = package.Id,
            Name = package.Name,
            Description = package.Description,
            Publisher = package.Publisher,
            Type = package.PackageType,
            ProductLine = package.ProductLine
        };
    }

    /// <summary>
    /// disposedValue turns repeated calls into no-ops, and only the managed path cancels and
    /// releases the token source that feeds ReceiveNotifications.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                cancelReceiver.Cancel();
                cancelReceiver.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
