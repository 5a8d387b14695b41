// Stand-in for the site's CMS API, site header and push sender: entry point of the server.
ApiServer.Server.Create(args).Run();
