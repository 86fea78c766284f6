/*
 * Lists employees who receive notifications, one row per entry, each pointing to an Employee by
 * EmployeeId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CertAdmin.Schema.Model;

public class NotificationRecipient
{
    public int Id { get; set; }

    public virtual Employee Employee { get; set; }

    public int EmployeeId { get; set; }
}

public class NotificationRecipientConfiguration : IEntityTypeConfiguration<NotificationRecipient>
{
    public void Configure(EntityTypeBuilder<NotificationRecipient> builder)
    {
        // WithMany() gives Employee no collection back to these rows. They are reached by querying
        // on EmployeeId.
        builder.HasOne(x => x.Employee)
            .WithMany()
            .HasForeignKey(x => x.EmployeeId);
    }
}
