// Stands in for the cloud that the update service and the launcher talk to: the IAM token server and the KMS GraphQL server.
CloudStandIn.CloudApp.Create(args).Run();
