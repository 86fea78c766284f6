/*
 * Checks CertContextFactory against appsettings files written into a temporary folder. The
 * constructor creates a CertAdmin.SPA settings folder beside a src folder and makes src the
 * current directory, and Dispose restores the original directory before deleting the tree. The
 * tests confirm that the factory uses SQL Server with the settings connection string, the
 * migrations assembly and a 300-second command timeout. They also check the override order of
 * environment file and environment variable, and that a missing connection string is refused.
 */
using CertAdmin.Schema.Utility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Xunit;

namespace CertAdmin.Schema.Tests;

/// <summary>
/// Parallel runs are disabled because these tests change the process-wide current directory and an
/// environment variable.
/// </summary>
[CollectionDefinition(nameof(CertContextFactoryTests), DisableParallelization = true)]
[Collection(nameof(CertContextFactoryTests))]
public sealed class CertContextFactoryTests : IDisposable
{
    private readonly string _workingFolder = Directory.GetCurrentDirectory();
    private readonly DirectoryInfo _root = Directory.CreateTempSubdirectory();
    private readonly string _settingsFolder;

    public CertContextFactoryTests()
    {
        _settingsFolder = _root.CreateSubdirectory("CertAdmin.SPA").FullName;
        // The factory finds its settings through the sibling CertAdmin.SPA folder, reached from
        // this working directory.
        Directory.SetCurrentDirectory(_root.CreateSubdirectory("src").FullName);
    }

    /// <summary>
    /// A null database writes an empty JSON object, which leaves no connection string at all. Any
    /// other value sets ConnectionStrings:Certification.
    /// </summary>
    private void Settings(string file, string database) => File.WriteAllText(Path.Combine(_settingsFolder, file),
        database == null ? "{}" : $$"""{ "ConnectionStrings": { "Certification": "Server=localhost;Database={{database}}" } }""");

    /// <summary>
    /// Reads back the relational options the context was built with: its connection string,
    /// migrations assembly and command timeout.
    /// </summary>
    private static RelationalOptionsExtension Options(DbContext context) =>
        RelationalOptionsExtension.Extract(context.GetService<IDbContextOptions>());

    [Fact]
    public void Design_time_context_uses_sql_server_with_the_settings_connection_string()
    {
        Settings("appsettings.json", "CertAdmin");

        using var context = new CertContextFactory().CreateDbContext([]);
        Assert.True(context.Database.IsSqlServer());
        var options = Options(context);
        Assert.Equal("Server=localhost;Database=CertAdmin", options.ConnectionString);
        Assert.Equal("CertAdmin.Schema", options.MigrationsAssembly);
        Assert.Equal(300, options.CommandTimeout);
    }

    [Fact]
    public void Environment_file_overrides_appsettings_and_an_environment_variable_overrides_both()
    {
        Settings("appsettings.json", "CertAdmin");
        Settings("appsettings.Test.json", "CertAdminTest");
        var factory = new CertContextFactory();

        using (var context = factory.CreateDbContext(["--environment", "Test"]))
            Assert.Equal("Server=localhost;Database=CertAdminTest", Options(context).ConnectionString);

        // The double underscore maps to the ConnectionStrings:Certification key. Environment
        // variables take precedence over both JSON files.
        Environment.SetEnvironmentVariable("ConnectionStrings__Certification", "Server=localhost;Database=FromEnvironment");
        try
        {
            using var context = factory.CreateDbContext(["--environment", "Test"]);
            Assert.Equal("Server=localhost;Database=FromEnvironment", Options(context).ConnectionString);
        }
        finally
        {
            // Cleared in finally so that later tests never see the override, even when the
            // assertion fails.
            Environment.SetEnvironmentVariable("ConnectionStrings__Certification", null);
        }
    }

    [Fact]
    public void Missing_connection_string_is_refused()
    {
        Settings("appsettings.json", null);

        // With no connection string in the settings, the factory throws ArgumentNullException
        // instead of building a context.
        Assert.Throws<ArgumentNullException>(() => new CertContextFactory().CreateDbContext([]));
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(_workingFolder);
        _root.Delete(recursive: true);
    }
}
