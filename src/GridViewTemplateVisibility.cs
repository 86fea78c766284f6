/*
 * Declares a three-level visibility enum for grid view templates, with fixed values 0 to 2.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using CertAdmin.Schema.Model;

namespace CertAdmin.Schema.Model
{
    public enum GridViewTemplateVisibility
    {
        Private = 0,
        Shared = 1,
        Public = 2
    }
}
