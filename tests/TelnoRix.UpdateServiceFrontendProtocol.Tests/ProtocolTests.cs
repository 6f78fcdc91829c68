/*
 * Checks the protocol library on its own, with no service running. One test writes, reads and
 * deletes the port file through UpdateServiceFrontendConfigManager, then puts back any port found
 * there before. The other builds a Notification for each case of its oneof and serializes it. It
 * walks the wire tags to confirm that GeneratedAt travels as field 1 and the chosen case under the
 * descriptor's field number, then parses the bytes back and compares.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

namespace TelnoRix.UpdateServiceFrontendProtocol.Tests;

public class ProtocolTests
{
    [Fact]
    public void PortFileKeepsTheBoundPortUntilDeleted()
    {
        // CommonApplicationData is /usr/share on Linux: a running service's port file is put back afterwards.
        int previous = UpdateServiceFrontendConfigManager.GetBoundPort();
        try
        {
            UpdateServiceFrontendConfigManager.WritePortConfiguration(50123);
            Assert.Equal(50123, UpdateServiceFrontendConfigManager.GetBoundPort());
            UpdateServiceFrontendConfigManager.DeleteConfiguration();
            // After deletion GetBoundPort reports 0, the same value the restore step treats as no
            // file.
            Assert.Equal(0, UpdateServiceFrontendConfigManager.GetBoundPort());
        }
        finally
        {
            // A previous value of 0 means no port file existed, so nothing is written back.
            if (previous != 0)
            {
                UpdateServiceFrontendConfigManager.WritePortConfiguration(previous);
            }
        }
    }

    [Fact]
    public void EachNotificationCaseTravelsUnderTheDescriptorsFieldNumber()
    {
        var cases = new Action<Notification>[]
        {
            n => n.Message = new MessageNotification { Message = "hello", Severity = "Info" },
            n => n.Progress = new ProgressNotification { ProcessId = "p1", Step = 2, MaxSteps = 5, Progress = 40, MaxProgress = 100 },
            n => n.Result = new ResultNotification { ProcessId = "p1", Success = true, UpdatedToVersion = new VersionResponse { Major = 3, Build = 7 } },
            n => n.SoftwareUpdateAvailable = new SoftwarePackageUpdateAvailableNotification
            {
                EnvironmentId = 42,
                MidetraEdition = MidetraEdition.Gks,
                AvailableUpdates = { new AvailableSoftwarePackageUpdate { SoftwarePackage = new SoftwarePackage { Id = 9, PackageType = SoftwarePackageType.ThirdParty }, AvailableVersion = new VersionNumber { Major = 1 } } },
            },
        };
        // The single oneof's fields come in declaration order, which the cases array must follow;
        // the count check fails when a case is added to the message without one here.
        var oneofFields = Notification.Descriptor.Oneofs.Single().Fields;
        Assert.Equal(cases.Length, oneofFields.Count);

        for (int i = 0; i < cases.Length; i++)
        {
            // GeneratedAt is set so that each serialized message holds field 1 ahead of the oneof
            // field.
            var notification = new Notification { GeneratedAt = Timestamp.FromDateTime(new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc)) };
            cases[i](notification);
            byte[] bytes = notification.ToByteArray();

            var input = new CodedInputStream(bytes);
            var fieldNumbers = new List<int>();
            // ReadTag returns 0 at the end of input, and SkipLastField steps over each value,
            // nested messages included, so only top-level field numbers are collected.
            for (uint tag = input.ReadTag(); tag != 0; tag = input.ReadTag())
            {
                fieldNumbers.Add(WireFormat.GetTagFieldNumber(tag));
                input.SkipLastField();
            }
            // Exactly two top-level fields are expected: field 1 and the case's own field, for
            // example [1, progress field number] for the Progress case.
            Assert.Equal(new[] { 1, oneofFields[i].FieldNumber }, fieldNumbers);

            var parsed = Notification.Parser.ParseFrom(bytes);
            Assert.Equal(notification, parsed);
            // The generated NotifyCase enum values equal the oneof field numbers, so the cast
            // compares them directly.
            Assert.Equal(oneofFields[i].FieldNumber, (int)parsed.NotifyCase);
            // Reading through the descriptor's accessor must yield the same case value before and
            // after the round trip.
            Assert.Equal(oneofFields[i].Accessor.GetValue(notification), oneofFields[i].Accessor.GetValue(parsed));
        }
    }
}
