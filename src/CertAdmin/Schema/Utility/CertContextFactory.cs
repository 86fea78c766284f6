/*
 * Builds a CertContext for EF Core design-time tools from the Certification connection string in
 * the sibling CertAdmin.SPA appsettings files and environment variables.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace CertAdmin.Schema.Utility;

/// <summary>
/// https://stackoverflow.com/questions/53980682/ef-core-unable-to-create-a-dbcontext-of-type-myapp-dbcontext-the-exception
/// </summary>
public class CertContextFactory : IDesignTimeDbContextFactory<CertContext>
{
    public CertContext CreateDbContext(string[] args)
    {
        // Aim to run from commandline
        var environment = string.Empty;
        // Only the exact two-argument form --environment Name sets the environment; any other
        // arguments are ignored.
        if (args.Length == 2 && args[0] == "--environment")
        {
            environment = args[1];
        }

        // Root project folder = CertAdmin.SPA
        var projectFolder = Path.Combine(Directory.GetCurrentDirectory(), @"../CertAdmin.SPA");

        // Sources are read in order, so the environment-specific JSON overrides appsettings.json
        // and environment variables override both; the base file must exist.
        var config = new ConfigurationBuilder()
                     .SetBasePath(projectFolder)
                     .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                     .AddJsonFile($"appsettings.{environment}.json", optional: true)
                     .AddEnvironmentVariables()
                     .Build();

        var optionsBuilder = new DbContextOptionsBuilder<CertContext>();
        // A missing connection string stops here with an exception instead of yielding a context
        // without a database.
        var connString     = config.GetConnectionString("Certification") ?? throw new ArgumentNullException("Certification");
        optionsBuilder.UseSqlServer(connString,
                               b => {
                                   // Migrations are kept in the CertAdmin.Schema assembly, and
                                   // commands get a 300-second timeout.
                                   b.MigrationsAssembly("CertAdmin.Schema");
                                   b.CommandTimeout(300);
                               });

        return new CertContext(optionsBuilder.Options);
    }
}
