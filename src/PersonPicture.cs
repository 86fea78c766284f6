/*
 * Stores one picture as raw bytes for a Person, referenced by PersonId.
 */
namespace CertAdmin.Schema.Model;

public class PersonPicture
{
    public int Id { get; set; }

    public virtual Person Person { get; set; }

    public int PersonId { get; set; }

    public byte[] Picture { get; set; }
}
