using CertAdmin.Schema.Model;
using CertAdmin.Schema.Utility;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace CertAdmin.Schema.Tests;

/// <summary>
/// A fresh SQLite in-memory database, standing in for SQL Server, with the lookups that every
/// product approval needs; it lives as long as the open connection, so each New() context sees
/// what earlier ones saved.
/// </summary>
public sealed class TestDb : IDisposable
{
    private readonly SqliteConnection _connection = new("DataSource=:memory:");

    public TestDb()
    {
        _connection.Open();
        using var context = New();
        context.Database.EnsureCreated();
        context.AddRange(
            new ApprovalType { Id = ApprovalTypeId.TG, Name = "Teknisk godkjenning", Code = "TG" },
            new ApprovalType { Id = ApprovalTypeId.ETA, Name = "European Technical Assessment", Code = "ETA" },
            new ApprovalStatus { Id = 1, Name = "Gyldig" },
            new FollowUpFrequency { Id = 1, Name = "Årlig", Frequency = 1, Interval = 12 });
        context.SaveChanges();
    }

    public CertContext New() =>
        new(new DbContextOptionsBuilder<CertContext>().UseSqlite(_connection).Options);

    /// <summary>
    /// Adds the entities in a context of their own, so that reads afterwards come from the database.
    /// </summary>
    public void Save(params object[] entities)
    {
        using var context = New();
        context.AddRange(entities);
        context.SaveChanges();
    }

    public static ProductApproval Approval(string number, ApprovalTypeId type = ApprovalTypeId.TG) => new()
    {
        Number = number,
        Name = $"Godkjenning {number}",
        ApprovalTypeId = type,
        ApprovalStatusId = 1,
        InspectionFrequencyId = 1,
        ControlFrequencyId = 1
    };

    public static CertContext SqlServer() =>
        new(new DbContextOptionsBuilder<CertContext>().UseSqlServer("Server=localhost;Database=CertAdmin").Options);

    public void Dispose() => _connection.Dispose();
}
