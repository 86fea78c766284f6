/*
 * Entity holding the message text of one import error.
 */
namespace CertAdmin.Schema.Model;

public class ImportError
{
    public int Id { get; set; }

    public string Message { get; set; }
}
