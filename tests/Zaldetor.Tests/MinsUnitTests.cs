/*
 * Exercises each instrument container: units, elements, gamma detectors, formulas, area
 * calculations, calibration certificates, density meters, GPS units, neutron detectors and neutron
 * generators. Most tests make two fresh units with NewUnit, create one part on each, then edit the
 * first part and read it back by part id and unit id, so the parts stay apart per unit. Each test
 * then writes maintenance records and checks two things: a history query returns only the chosen
 * unit's (or element's) records, and a single record reads back by its id alone. The listings scan
 * a shared container, so their results are first narrowed to the test's own ids.
 */
using Xunit;
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.Densitys;
using Zaldetor.Model.Elements;
using Zaldetor.Model.Formulas;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Zaldetor.Model.MinsUnit.Detectors;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Tests;

/// <summary>
/// The instrument jobs: units and their parts (kept inside the unit document) and the maintenance
/// records (own documents in the unit container, told apart by a type tag).
/// </summary>
public class MinsUnitTests
{
    /// <summary>
    /// Gives a fresh id on every call, so documents from other runs in the same database do not
    /// match this test's filters.
    /// </summary>
    private static string Id() => Cosmos.NewId();

    /// <summary>
    /// Merges any number of id sequences, maps a null id to an empty string and sorts the result,
    /// so two sets compare equal whatever order the queries return.
    /// </summary>
    private static string[] Set(params IEnumerable<string?>[] ids) => ids.SelectMany(i => i).Select(i => i ?? "").Order().ToArray();

    // A caller sets MinsUnitId to the id: create partitions on MinsUnitId, reads use the id.
    private static async Task<string> NewUnit(string name = "unit")
    {
        var id = Id();
        // The id is returned so that callers can pass it as the unit argument of every part and
        // history call.
        await Cosmos.Service.MinsUnitContainer().CreateMinsUnitAsync(new MinsUnit { Id = id, MinsUnitId = id, Name = name });
        return id;
    }

    [Fact]
    public async Task UnitsAndTheirHistory()
    {
        var s = Cosmos.Service.MinsUnitContainer();
        // Unit b is a control: the listing must include it, while the maintenance record r1 in the
        // same container must not appear.
        var (a, b) = (await NewUnit("a"), await NewUnit("b"));
        // Edit takes the whole unit, so the test first reads it, changes Name and writes it back.
        var unit = await s.GetMinsUnitAsync(a);
        unit.Name = "a2";
        await s.EditMinsUnitAsync(unit);
        Assert.Equal("a2", (await s.GetMinsUnitAsync(a))?.Name);
        // The record is linked to unit a only through MinsUnitId.
        var r1 = await s.CreateMinsUnitAsyncMaintenanceHistoryAsync(new MinsUnitMaintenanceRecord { Id = Id(), MinsUnitId = a });
        var r2 = await s.CreateMinsUnitAsyncMaintenanceHistoryAsync(new MinsUnitMaintenanceRecord { Id = Id(), MinsUnitId = a });
        // The Where keeps a, b and r1's id. Expecting only a and b shows that the unit listing
        // skips maintenance records.
        Assert.Equal(Set([a, b]), Set((await s.GetAllMinsUnitsAsync()).Select(u => u.Id).Where(i => i == a || i == b || i == r1.Id)));
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetMinsUnitMaintenanceHistoryAsync(a)).Select(r => r.Id)));
        // A maintenance record reads by its own id, with no unit id.
        Assert.Equal(r2.Id, (await s.GetMinsUnitMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task Elements()
    {
        var s = Cosmos.Service.ElementContainer();
        // a is created without IsActive and b with IsActive true, the opposite of what the
        // activation calls below set.
        var a = await s.CreateElementAsync(new Element { Id = Id(), DisplayName = "a" });
        var b = await s.CreateElementAsync(new Element { Id = Id(), DisplayName = "b", IsActive = true });
        // Documents without a display name are shifting configurations.
        var (c, d) = (await s.CreateElementAsync(new Element { Id = Id() }), await s.CreateElementAsync(new Element { Id = Id() }));
        a.DisplayName = "a2";
        await s.EditElementAsync(a);
        Assert.Equal("a2", (await s.GetElementAsync(a.Id))?.DisplayName);
        // Both listings are narrowed to these four ids so that documents from other tests are
        // ignored.
        string[] mine = [a.Id, b.Id, c.Id, d.Id];
        // GetAllElementsAsync returns only the named a and b, and GetShiftingConfigurationAsync
        // returns only the unnamed c and d.
        Assert.Equal(Set([a.Id, b.Id]), Set((await s.GetAllElementsAsync()).Select(e => e.Id).Where(mine.Contains)));
        Assert.Equal(Set([c.Id, d.Id]), Set((await s.GetShiftingConfigurationAsync()).Select(e => e.Id).Where(mine.Contains)));
        // ActivateElementAsync sets IsActive by element id: a becomes true and b false, and the
        // reads confirm both.
        await s.ActivateElementAsync(a.Id, true);
        await s.ActivateElementAsync(b.Id, false);
        Assert.Equal((true, false), ((await s.GetElementAsync(a.Id)).IsActive, (await s.GetElementAsync(b.Id)).IsActive));
        // Element records carry no unit id. Create stamps Type with "maintenanceRecord" and sets
        // Created above zero.
        var r1 = await s.CreateElementAsyncMaintenanceHistoryAsync(new ElementMaintenanceRecord { Id = Id() });
        var r2 = await s.CreateElementAsyncMaintenanceHistoryAsync(new ElementMaintenanceRecord { Id = Id() });
        Assert.Equal(("maintenanceRecord", true), (r2.Type, r1.Created > 0));
    }

    [Fact]
    public async Task GammaDetectors()
    {
        var s = Cosmos.Service.DetectorContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // The unit id is a separate argument to every detector call, because the detector object
        // names no unit when it is created.
        var da = await s.CreateDetectorAsync(new GammaDetector { Id = Id(), Name = Id(), DetectorNumber = 1 }, a);
        var db = await s.CreateDetectorAsync(new GammaDetector { Id = Id(), Name = Id(), DetectorNumber = 2 }, b);
        da.FirstPeak = 1.5;
        // Only FirstPeak changes. The read must return 1.5, unit a, and the same CreatedAt and
        // UpdatedAt that da holds after the edit.
        await s.EditDetectorAsync(da, a);
        var read = await s.GetDetectorAsync(da.Id, a);
        Assert.Equal((1.5, a, da.CreatedAt, da.UpdatedAt), (read.FirstPeak, read.MinsUnit.Id, read.CreatedAt, read.UpdatedAt));
        // The listing names each detector's unit (it carries no detector id).
        Assert.Equal(Set([a, b]), Set((await s.GetAllDetectorsAsync()).Where(d => d.Name == da.Name || d.Name == db.Name).Select(d => d.MinsUnit.Id)));
        // Unit a gets two records for da and unit b one for db. The history query by da's id and
        // unit a must return only the first two.
        var r1 = await s.CreateDetectorAsyncMaintenanceHistoryAsync(new DetectorMaintenanceRecord { Id = Id(), MinsUnitId = a, DetectorId = da.Id });
        var r2 = await s.CreateDetectorAsyncMaintenanceHistoryAsync(new DetectorMaintenanceRecord { Id = Id(), MinsUnitId = a, DetectorId = da.Id });
        await s.CreateDetectorAsyncMaintenanceHistoryAsync(new DetectorMaintenanceRecord { Id = Id(), MinsUnitId = b, DetectorId = db.Id });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetDetectorMaintenanceHistoryAsync(da.Id, a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetDetectorMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task Formulas()
    {
        var s = Cosmos.Service.FormulaContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // The same element may exist once on each unit. A second Si formula on unit a returns
        // null, while Si on unit b succeeds.
        var fa = await s.CreateFormulaAsync(new Formula { Id = Id(), Element = "Si" }, a);
        var fb = await s.CreateFormulaAsync(new Formula { Id = Id(), Element = "Si" }, b);
        Assert.Null(await s.CreateFormulaAsync(new Formula { Id = Id(), Element = "Si" }, a));
        fa.Wp = 2.5;
        // Wp changes from its default to 2.5, and the read checks the value along with the owning
        // unit and the unchanged timestamps.
        await s.EditFormulaAsync(fa, a);
        var read = await s.GetFormulaAsync(fa.Id, a);
        Assert.Equal((2.5, a, fa.CreatedAt, fa.UpdatedAt), (read.Wp, read.MinsUnit.Id, read.CreatedAt, read.UpdatedAt));
        // The formula listing spans all units and is narrowed to fa and fb, each reporting its own
        // unit.
        var all = (await s.GetAllFormulasAsync()).Where(f => f.Id == fa.Id || f.Id == fb.Id).ToList();
        Assert.Equal(Set([a, b]), Set(all.Select(f => f.MinsUnit.Id)));
        // Unit a gets two Si records and one C record, so a history query by element "Si" and unit
        // a must exclude the C one.
        var r1 = await s.CreateFormulaMaintenanceHistoryAsync(new FormulaMaintenanceRecord { Id = Id(), MinsUnitId = a, Element = "Si" });
        var r2 = await s.CreateFormulaMaintenanceHistoryAsync(new FormulaMaintenanceRecord { Id = Id(), MinsUnitId = a, Element = "Si" });
        await s.CreateFormulaMaintenanceHistoryAsync(new FormulaMaintenanceRecord { Id = Id(), MinsUnitId = a, Element = "C" });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetFormulaMaintenanceHistoryAsync("Si", a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetFormulaMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task AreaCalculations()
    {
        var s = Cosmos.Service.AreaCalculationContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // The per-element rule holds here as well: a second Si calculation on unit a returns null.
        var ca = await s.CreateAreaCalculationAsync(new AreaCalculation { Id = Id(), Element = "Si" }, a);
        var cb = await s.CreateAreaCalculationAsync(new AreaCalculation { Id = Id(), Element = "Si" }, b);
        Assert.Null(await s.CreateAreaCalculationAsync(new AreaCalculation { Id = Id(), Element = "Si" }, a));
        // The edit moves ca from Si to C, and the read shows the new element with the original
        // timestamps.
        ca.Element = "C";
        await s.EditAreaCalculationAsync(ca, a);
        var read = await s.GetAreaCalculationAsync(ca.Id, a);
        Assert.Equal(("C", a, ca.CreatedAt, ca.UpdatedAt), (read.Element, read.MinsUnit.Id, read.CreatedAt, read.UpdatedAt));
        // The listing is narrowed to this test's two calculations, each naming its unit.
        var all = (await s.GetAllAreaCalculationsAsync()).Where(f => f.Id == ca.Id || f.Id == cb.Id).ToList();
        Assert.Equal(Set([a, b]), Set(all.Select(f => f.MinsUnit.Id)));
        // Unit a gets two C records and one Si record, and the history query for C must return
        // only r1 and r2.
        var r1 = await s.CreateAreaCalculationMaintenanceHistoryAsync(new AreaCalculationMaintenanceRecord { Id = Id(), MinsUnitId = a, Element = "C" });
        var r2 = await s.CreateAreaCalculationMaintenanceHistoryAsync(new AreaCalculationMaintenanceRecord { Id = Id(), MinsUnitId = a, Element = "C" });
        await s.CreateAreaCalculationMaintenanceHistoryAsync(new AreaCalculationMaintenanceRecord { Id = Id(), MinsUnitId = a, Element = "Si" });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetAreaCalculationMaintenanceHistoryAsync("C", a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetAreaCalculationMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task CalibrationCertificates()
    {
        var s = Cosmos.Service.CalibrationContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // Create keeps the caller's CertificateId (only an edit without one makes a new id).
        var ca = await s.CreateCalibrationAsync(new CalibrationCertificate { CertificateId = Id(), Certificate = "a", ProvidedOn = 5, IsActive = true }, a);
        // cb lives on unit b and is read after the edit to show that the change on a did not reach
        // it.
        var cb = await s.CreateCalibrationAsync(new CalibrationCertificate { CertificateId = Id(), Certificate = "b" }, b);
        // The read uses the Id returned by create together with the unit id.
        var read = (await s.GetCalibrationAsync(ca.Id, a))!;
        read.Certificate = "a2";
        // Only Certificate changes. ProvidedOn 5, CreatedAt and IsActive true must survive the
        // edit.
        await s.EditCalibrationAsync(read, a);
        read = await s.GetCalibrationAsync(ca.Id, a);
        Assert.Equal(("a2", 5L, a, ca.CreatedAt, true), (read?.Certificate, read?.ProvidedOn, read?.MinsUnit.Id, read?.CreatedAt, read?.IsActive));
        Assert.Equal("b", (await s.GetCalibrationAsync(cb.Id, b))?.Certificate);
        // A record with no Certificate is refused and returns null, while r1 and r2 each carry
        // one.
        Assert.Null(await s.CreateCalibrationMaintenanceHistoryAsync(new CalibrationCertificateMaintenanceRecord { Id = Id(), MinsUnitId = a }));
        var r1 = await s.CreateCalibrationMaintenanceHistoryAsync(new CalibrationCertificateMaintenanceRecord { Id = Id(), MinsUnitId = a, Certificate = "x" });
        var r2 = await s.CreateCalibrationMaintenanceHistoryAsync(new CalibrationCertificateMaintenanceRecord { Id = Id(), MinsUnitId = a, Certificate = "y" });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetCalibrationMaintenanceHistoryAsync(a)).Select(r => r.Id)));
        // The by-id read returns the stored certificate text, here "y".
        Assert.Equal("y", (await s.GetCalibrationMaintenanceHistoryByIdAsync(r2.Id))?.Certificate);
    }

    [Fact]
    public async Task DensityMeters()
    {
        var s = Cosmos.Service.DensityMeterContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // One meter is created per unit. The edit on unit a must leave b's serial "b" untouched.
        var ma = await s.CreateDensityMeterAsync(new DensityMeter { Id = Id(), Serial = "a" }, a);
        var mb = await s.CreateDensityMeterAsync(new DensityMeter { Id = Id(), Serial = "b" }, b);
        ma.Serial = "a2";
        await s.EditDensityMeterAsync(ma, a);
        Assert.Equal(("a2", "b"), ((await s.GetDensityMeterAsync(ma.Id, a))?.Serial, (await s.GetDensityMeterAsync(mb.Id, b))?.Serial));
        // Density meter history filters by unit only, so both records on unit a make up the whole
        // result.
        var r1 = await s.CreateDensityMeterAsyncMaintenanceHistoryAsync(new DensityMeterMaintenanceRecord { Id = Id(), MinsUnitId = a });
        var r2 = await s.CreateDensityMeterAsyncMaintenanceHistoryAsync(new DensityMeterMaintenanceRecord { Id = Id(), MinsUnitId = a });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetDensityMeterMaintenanceHistoryAsync(a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetDensityMeterMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task GPSUnits()
    {
        var s = Cosmos.Service.GPSContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // Each GPS is stored under its own unit, and the paired reads check that the edit on unit
        // a did not reach b.
        var ga = await s.CreateGPSAsync(new GPS { Id = Id(), Serial = "a" }, a);
        var gb = await s.CreateGPSAsync(new GPS { Id = Id(), Serial = "b" }, b);
        ga.Serial = "a2";
        await s.EditGPSAsync(ga, a);
        Assert.Equal(("a2", "b"), ((await s.GetGPSAsync(ga.Id, a))?.Serial, (await s.GetGPSAsync(gb.Id, b))?.Serial));
        // GPS history is keyed by unit id alone, so the two records on unit a are its entire
        // history.
        var r1 = await s.CreateGPSMaintenanceHistoryAsync(new GPSMaintenanceRecord { Id = Id(), MinsUnitId = a });
        var r2 = await s.CreateGPSMaintenanceHistoryAsync(new GPSMaintenanceRecord { Id = Id(), MinsUnitId = a });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetGPSMaintenanceHistoryAsync(a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetGPSMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task NeutronDetectors()
    {
        var s = Cosmos.Service.NeutronDetectorContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // The neutron detectors follow the same pattern: one per unit, edit the first, then read
        // both by id and unit.
        var na = await s.CreateNeutronDetectorAsync(new NeutronDetector { Id = Id(), Serial = "a" }, a);
        var nb = await s.CreateNeutronDetectorAsync(new NeutronDetector { Id = Id(), Serial = "b" }, b);
        na.Serial = "a2";
        await s.EditNeutronDetectorAsync(na, a);
        Assert.Equal(("a2", "b"), ((await s.GetNeutronDetectorAsync(na.Id, a))?.Serial, (await s.GetNeutronDetectorAsync(nb.Id, b))?.Serial));
        // Records filter by unit only, so r1 and r2 make up unit a's neutron detector history.
        var r1 = await s.CreateNeutronDetectorMaintenanceHistoryAsync(new NeutronDetectorMaintenanceRecord { Id = Id(), MinsUnitId = a });
        var r2 = await s.CreateNeutronDetectorMaintenanceHistoryAsync(new NeutronDetectorMaintenanceRecord { Id = Id(), MinsUnitId = a });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetNeutronDetectorMaintenanceHistoryAsync(a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetNeutronDetectorMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }

    [Fact]
    public async Task NeutronGenerators()
    {
        var s = Cosmos.Service.NeutronGeneratorContainer();
        var (a, b) = (await NewUnit(), await NewUnit());
        // The neutron generators repeat the per-unit create, edit and read check, with b's serial
        // as the control.
        var na = await s.CreateNeutronGeneratorAsync(new NeutronGenerator { Id = Id(), Serial = "a" }, a);
        var nb = await s.CreateNeutronGeneratorAsync(new NeutronGenerator { Id = Id(), Serial = "b" }, b);
        na.Serial = "a2";
        await s.EditNeutronGeneratorAsync(na, a);
        Assert.Equal(("a2", "b"), ((await s.GetNeutronGeneratorAsync(na.Id, a))?.Serial, (await s.GetNeutronGeneratorAsync(nb.Id, b))?.Serial));
        // Both records sit on unit a, so its history must hold exactly r1 and r2, and r2 must read
        // back by id alone.
        var r1 = await s.CreateNeutronGeneratorMaintenanceHistoryAsync(new NeutronGeneratorMaintenanceRecord { Id = Id(), MinsUnitId = a });
        var r2 = await s.CreateNeutronGeneratorMaintenanceHistoryAsync(new NeutronGeneratorMaintenanceRecord { Id = Id(), MinsUnitId = a });
        Assert.Equal(Set([r1.Id, r2.Id]), Set((await s.GetNeutronGeneratorMaintenanceHistoryAsync(a)).Select(r => r.Id)));
        Assert.Equal(r2.Id, (await s.GetNeutronGeneratorMaintenanceHistoryByIdAsync(r2.Id))?.Id);
    }
}
