/*
 * Tests core rules one at a time: ordering versions, including null ones; connection numbers
 * encoded in ini GUIDs and decoded back; boolean settings parsed from strings; encrypting database
 * passwords; and clearing the self-update state. A migration must also not hang on large tool
 * output. The two test doubles at the end point Program Files (x86), the install path and the app
 * data path at temporary folders. The migration test writes a shell script under the Windows
 * tool's name and sets Unix file modes, so it needs a Unix-like host.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging.Abstractions;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.Self;
using TelnoRix.Core.services;
using TelnoRix.Core.util;

namespace TelnoRix.Core.Tests;

public class CoreRulesTests
{
    [Fact]
    public void VersionNumbersCompareByTheirParts()
    {
        // 2.10 must beat 2.9, so parts compare as numbers. Compared as text, "2.9" would sort
        // after "2.10".
        Assert.True(VersionNumber.TryParse("2.10.0.1", out var newer));
        Assert.False(VersionNumber.TryParse("not a version", out _));
        var older = new VersionNumber("2.9.5");
        Assert.True(newer > older);
        Assert.True(older == new VersionNumber("2.9.5"));
        Assert.False(older == null);
        // A null version equals null and sorts below any version, so the operators must accept
        // null on either side.
        VersionNumber? none = null;
        Assert.True(none == null);
        Assert.True(none < older && older > none);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(-5)]
    public void ConnectionNumbersSurviveTheIniGuid(int connectionNumber)
    {
        // Zero and a negative number both round trip, and neither maps to the empty GUID, which
        // decodes to -1.
        var guid = DatabaseIniGuids.GetGuidFromConnectionNumber(connectionNumber);
        Assert.NotEqual(Guid.Empty, guid);
        Assert.Equal(connectionNumber, DatabaseIniGuids.GetConnectionNumberFromGuid(guid));
        Assert.Equal(-1, DatabaseIniGuids.GetConnectionNumberFromGuid(Guid.Empty));
    }

    [Theory]
    [InlineData("1", false, true)]
    [InlineData("True", false, true)]
    [InlineData("yes", true, true)]
    [InlineData(null, false, false)]
    public void SettingStringsParseAsNumbersOrBooleans(string? setting, bool defaultSetting, bool expected)
    {
        // "1" and "True" give true over a false default, null gives the false default, and "yes"
        // is checked with a default of true.
        Assert.Equal(expected, StringSettingsParser.ParseBoolean(setting, defaultSetting));
    }

    [Fact]
    public void DatabasePasswordsRoundTrip()
    {
        // Only the round trip is checked; the stored text just has to differ from the plain
        // password.
        var cypher = DBPasswordCrypter.Encrypt("geheim");
        Assert.NotEqual("geheim", cypher);
        Assert.Equal("geheim", DBPasswordCrypter.Decrypt(cypher));
    }

    [Theory]
    [InlineData("3.0.0", 0, false)]   // finished: we run the version updated to
    [InlineData("3.1.0", 10, true)]   // still updating
    [InlineData("3.1.0", 300, false)] // stale: took too long
    [InlineData(null, 0, false)]      // invalid state
    public void UpdateStateIsClearedWhenFinishedStaleOrInvalid(string? toVersion, int secondsAgo, bool ongoing)
    {
        var fileSystem = new FileSystem();
        // A fresh temp folder per case gives each its own state file. TestSelfInformation reports
        // version 3.0.0, which is the ToVersion of the first row.
        var self = new TestSelfInformation(Directory.CreateTempSubdirectory().FullName);
        var stateFile = new SelfUpdateStateFile(fileSystem, self, fileSystem.File);
        stateFile.Save(new SelfUpdateState
        {
            IsUpdating = true,
            FromVersion = new VersionNumber("2.0.0"),
            ToVersion = toVersion is null ? null! : new VersionNumber(toVersion),
            Started = DateTime.Now.AddSeconds(-secondsAgo),
        });

        // The state stays only when ToVersion differs from the running 3.0.0 and the update
        // started 10 s ago. Starting 300 s ago counts as stale, and a null ToVersion as invalid.
        var useCase = new CheckUpdateStateUseCase(stateFile, self, NullLogger<CheckUpdateStateUseCase>.Instance);

        Assert.Equal(ongoing, useCase.Handle());
        // Loading again checks that a cleared state was also written back with IsUpdating false,
        // not only reported.
        Assert.Equal(ongoing, stateFile.Load().IsUpdating);
    }

    [Fact]
    public void MigrationEndsWhenTheToolWritesMoreThanThePipeHolds()
    {
        var programFiles = Directory.CreateTempSubdirectory().FullName;
        // The layout the installations class searches, built under a temp folder that
        // TestSpecialFolders returns as Program Files (x86).
        var bin = Directory.CreateDirectory(Path.Combine(programFiles, "Lanmemex Software Launcher Managed", "PelteTra", "41.2.0", "bin"));
        var tool = Path.Combine(bin.FullName, "QTaskRunnerCon.exe");
        // Printing 1 to 200000 is well over a megabyte, far more than a pipe buffer usually holds.
        // The migration must read the output while it waits, or the tool blocks.
        File.WriteAllText(tool, "#!/bin/sh\nseq 200000\n");
        File.SetUnixFileMode(tool, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var installations = new MidetraInstallations(new FileSystem(), new TestSpecialFolders(programFiles), NullLogger<MidetraInstallations>.Instance);

        // Running on the thread pool turns a hang into a failed 30-second wait instead of a stuck
        // test.
        var migration = Task.Run(() => installations.RunMigration(MidetraEdition.Standard, new VersionNumber("41.2.0"), Guid.NewGuid()));

        Assert.True(migration.Wait(TimeSpan.FromSeconds(30)) && migration.Result);
    }

    private sealed class TestSpecialFolders(string programFilesX86) : ISpecialFolderPath
    {
        public string ProgramFilesX86 => programFilesX86;
    }

    private sealed class TestSelfInformation(string commonAppDataPath) : ISelfInformation
    {
        public VersionNumber Version => new("3.0.0");
        public string InstallPath => commonAppDataPath;
        public string CommonAppDataPath => commonAppDataPath;
    }
}
