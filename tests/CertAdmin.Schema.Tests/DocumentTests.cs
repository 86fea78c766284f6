/*
 * Checks that approval documents and matrix documents share the Documents set and read back as
 * their own subtypes. It also checks that a matrix reads back with its standard, status, product
 * group and documents. Matrix builds a fresh ProdocMatrix with a new standard and status on each
 * call, so every test inserts its own rows.
 */
using CertAdmin.Schema.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CertAdmin.Schema.Tests;

public class DocumentTests
{
    private static ProdocMatrix Matrix() => new()
    {
        Number = "M-1", Name = "Vinduer", PublishedDate = new DateTime(2026, 1, 15),
        Standard = new ProdocMatrixStandard { Name = "NS-EN 14351-1" },
        Status = new ProdocMatrixStatus { Name = "Publisert" }
    };

    [Fact]
    public void Approval_and_matrix_documents_read_back_by_type_and_need_a_language()
    {
        using var db = new TestDb();
        var language = new DocumentLanguage { Name = "Norsk", Code = "nb" };
        // Both documents reuse one language object, so a single language row is inserted.
        db.Save(
            new ApprovalDocument { FileName = "tg.pdf", Language = language, Approval = TestDb.Approval("TG 1") },
            new ProdocMatrixDocument { FileName = "matrise.pdf", Language = language, ProdocMatrix = Matrix() });
        // A document without a language is refused on save, so the language link is required.
        Assert.Throws<DbUpdateException>(() => db.Save(new ApprovalDocument { FileName = "uten-spraak.pdf" }));

        using var context = db.New();
        // OfType separates the two kinds of document stored in Documents. Each Single also
        // confirms there is exactly one document of that kind.
        var approvalDocument = context.Documents.OfType<ApprovalDocument>().Include(d => d.Approval).Include(d => d.Language).Single();
        Assert.Equal(("tg.pdf", "TG 1", "Norsk"), (approvalDocument.FileName, approvalDocument.Approval.Number, approvalDocument.Language.Name));
        var matrixDocument = context.Documents.OfType<ProdocMatrixDocument>().Include(d => d.ProdocMatrix).Include(d => d.Language).Single();
        Assert.Equal(("matrise.pdf", "M-1", "Norsk"), (matrixDocument.FileName, matrixDocument.ProdocMatrix.Number, matrixDocument.Language.Name));
    }

    [Fact]
    public void A_matrix_reads_back_with_standard_status_product_group_and_document()
    {
        using var db = new TestDb();
        var matrix = Matrix();
        matrix.ProdocMatrixProductGroups = [new() { ProductGroup = new ProductGroup { Name = "Vinduer" } }];
        // The document is added through the matrix's Documents collection, so it is saved with the
        // matrix as its owner.
        matrix.Documents = [new ProdocMatrixDocument { FileName = "matrise.pdf", Language = new DocumentLanguage { Name = "Norsk" } }];
        db.Save(matrix);

        using var context = db.New();
        var read = context.ProdocMatrixes.Include(m => m.Standard).Include(m => m.Status)
            .Include(m => m.ProdocMatrixProductGroups).ThenInclude(g => g.ProductGroup).Include(m => m.Documents)
            .Single();
        Assert.Equal(("NS-EN 14351-1", "Publisert"), (read.Standard.Name, read.Status.Name));
        Assert.Equal("Vinduer", Assert.Single(read.ProdocMatrixProductGroups).ProductGroup.Name);
        Assert.Equal("matrise.pdf", Assert.Single(read.Documents).FileName);
    }
}
