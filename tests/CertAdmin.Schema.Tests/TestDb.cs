using CertAdmin.Schema.Model;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace CertAdmin.Schema.Tests;

/// <summary>
/// A fresh SQLite in-memory database, standing in for SQL Server; it lives as long as the open
/// connection, so each New() context sees what earlier ones saved.
/// </summary>
public sealed class TestDb : IDisposable
{
    private readonly SqliteConnection _connection = new("DataSource=:memory:");

    public TestDb()
    {
        _connection.Open();
        using var context = New();
        context.Database.EnsureCreated();
    }

    public CertContext New() =>
        new(new DbContextOptionsBuilder<CertContext>().UseSqlite(_connection).Options);

    public static CertContext SqlServer() =>
        new(new DbContextOptionsBuilder<CertContext>().UseSqlServer("Server=localhost;Database=CertAdmin").Options);

    public void Dispose() => _connection.Dispose();
}
