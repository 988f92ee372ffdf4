/*
 * Unit tests for the referring and performing physician entities, built directly with their
 * constructors and no service container. Each behaviour is checked on both entity types side by
 * side. The tests cover password generation when none is given, contact info upserted by kind,
 * search cluster entries without duplicates, the id-only constructors, and the modality group and
 * service setters that replace their lists. The helpers at the end fill every constructor argument
 * with fixed values and vary only the password.
 */
using Melteria.Masterdata.Enums;
using Melteria.UserManagement.PerformingPhysician;
using Melteria.UserManagement.ReferringPhysician;
using Xunit;

namespace Melteria.UserManagement.Tests;

public class PhysicianEntityTests
{
    private const string PasswordAlphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ0123456789";

    [Fact]
    public void A_blank_password_becomes_six_alphabet_characters_and_a_given_one_stays()
    {
        // A whitespace-only password and a null one are both treated as blank, and each is
        // replaced by a generated six-character value.
        Assert.All([Referring(" ").Password, Performing(null).Password], password =>
        {
            Assert.Equal(6, password.Length);
            Assert.All(password, c => Assert.Contains(c, PasswordAlphabet));
        });
        // A non-blank password is kept exactly as passed.
        Assert.Equal("secret", Referring("secret").Password);
        Assert.Equal("secret", Performing("secret").Password);
    }

    [Fact]
    public void AddContactInfo_adds_a_new_kind_and_replaces_the_value_of_a_known_one()
    {
        // AddContactInfo returns the entity, so calls chain; the third call repeats Phone with a
        // new id.
        var referring = Referring("secret")
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Phone, "555-0100")
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Email, "dr@example.com")
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Phone, "555-0199");
        var performing = Performing("secret")
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Phone, "555-0100")
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Email, "dr@example.com")
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Phone, "555-0199");

        (ContactInfo, string)[] expected = [(ContactInfo.Phone, "555-0199"), (ContactInfo.Email, "dr@example.com")];
        // Only two entries remain: the Phone entry keeps its first position but takes the later
        // value, and the new id in the third call does not create a row.
        Assert.Equal(expected, referring.ReferringPhysicianContactInfo.Select(x => (x.ContactInfoId, x.Value)));
        Assert.Equal(expected, performing.PerformingPhysicianContactInfo.Select(x => (x.ContactInfoId, x.Value)));
    }

    [Fact]
    public void AddSearchClusterEntry_ignores_an_id_already_present()
    {
        var id = Guid.NewGuid();
        // Entries are keyed by id, so the second call with the same id leaves the first value in
        // place.
        var referring = Referring("secret").AddSearchClusterEntry(id, "first").AddSearchClusterEntry(id, "second");
        var performing = Performing("secret").AddSearchClusterEntry(id, "first").AddSearchClusterEntry(id, "second");

        Assert.Equal("first", Assert.Single(referring.ReferringPhysicianSearchCluster).Value);
        Assert.Equal("first", Assert.Single(performing.PerformingPhysicianSearchCluster).Value);
    }

    [Fact]
    public void Entities_made_from_an_id_alone_take_contact_info_and_search_cluster_entries()
    {
        // Built from an id alone, both entities still accept contact info and search cluster
        // entries, so their collections start out usable.
        var referring = new ReferringPhysicianEntity(Guid.NewGuid())
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Phone, "555-0100").AddSearchClusterEntry(Guid.NewGuid(), "first");
        var performing = new PerformingPhysicianEntity(Guid.NewGuid())
            .AddContactInfo(Guid.NewGuid(), ContactInfo.Phone, "555-0100").AddSearchClusterEntry(Guid.NewGuid(), "first");

        Assert.Equal("555-0100", Assert.Single(referring.ReferringPhysicianContactInfo).Value);
        Assert.Equal("first", Assert.Single(referring.ReferringPhysicianSearchCluster).Value);
        Assert.Equal("555-0100", Assert.Single(performing.PerformingPhysicianContactInfo).Value);
        Assert.Equal("first", Assert.Single(performing.PerformingPhysicianSearchCluster).Value);
    }

    [Fact]
    public void AddModalityGroups_and_AddServices_replace_the_lists()
    {
        var performing = Performing("secret");
        // One entry is first added through each single-item method, so the assertions below prove
        // that the plural methods drop it instead of appending.
        performing.AddModalityGroup(PerformingPhysicianModalityGroupCalculationEntity.Create(performing.Id, 1, true));
        performing.AddService(PerformingPhysicianServiceCalculationEntity.Create(performing.Id, 1, true));
        List<PerformingPhysicianModalityGroupCalculationEntity> modalityGroups =
            [PerformingPhysicianModalityGroupCalculationEntity.Create(performing.Id, 20, false)];
        List<PerformingPhysicianServiceCalculationEntity> services =
            [PerformingPhysicianServiceCalculationEntity.Create(performing.Id, 30, false)];

        performing.AddModalityGroups(modalityGroups);
        performing.AddServices(services);

        // Assert.Equal compares element by element, so each list must hold exactly the passed
        // entries, in the same order.
        Assert.Equal(modalityGroups, performing.ModalityGroups);
        Assert.Equal(services, performing.Services);
    }

    private static ReferringPhysicianEntity Referring(string password)
    {
        // Positional arguments fill every other field with fixed values; only the password differs
        // between calls.
        return new ReferringPhysicianEntity(Guid.NewGuid(), "Dr. Referring", null, CommissionType.Percentage, 10,
            "Cardiology", password, null, Guid.NewGuid(), "Region", "State", "City", "Country",
            Priority.Normal, false, null, null, false, false);
    }

    private static PerformingPhysicianEntity Performing(string password)
    {
        return new PerformingPhysicianEntity(Guid.NewGuid(), "Dr. Performing", null, "performing",
            "performing@example.com", "Radiology", password, null);
    }
}
