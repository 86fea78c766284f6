/*
 * Entity Framework entity for one address row that belongs to a company and has an address type,
 * with an optional country. The attributes cap the lengths of its string columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertAdmin.Schema.Model;

/// <summary>
/// Represents an address with street, city, zip code, and country information.
/// </summary>
public class Address
{
    public int Id { get; set; }

    public virtual Company Company { get; set; }

    public int CompanyId { get; set; }

    public virtual AddressType AddressType { get; set; }

    public int AddressTypeId { get; set; }

    [Display(Name = "Adresse")]
    [MaxLength(250)]
    public string Address1 { get; set; }

    [Display(Name = "Adresse2")]
    [MaxLength(250)]
    public string Address2 { get; set; }

    [Display(Name = "Postnummer")]
    [MaxLength(50)]
    public string ZipCode { get; set; }

    [Display(Name = "Sted")]
    [MaxLength(250)]
    public string City { get; set; }

    [Display(Name = "Land")] public virtual Country Country { get; set; }

    /// <summary>
    /// Nullable, so an address can be saved without a country, and Country is then null. CompanyId
    /// and AddressTypeId are non-nullable, so EF treats those two links as required.
    /// </summary>
    public int? CountryId { get; set; }
}
