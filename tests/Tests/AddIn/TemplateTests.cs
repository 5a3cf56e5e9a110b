using System.Linq;
using System.Reflection;
using CALVEVIK;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The data files that CheckLicenseWF deploys: the new-project button opens a copy of Template.xlsx
// in which every sheet that Bien names is there, and none is merely hidden.
public class TemplateTests
{
    [Fact]
    public void NewProjectHasEverySheetBienNames()
    {
        using (var host = new Host())
        {
            Excel.Workbook wb = host.NewProject();
            string[] names = typeof(Bien).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.Name.StartsWith("nameS_") && f.FieldType == typeof(string))
                .Select(f => (string)f.GetValue(null)).ToArray();
            Assert.True(names.Length > 40);
            foreach (string name in names)
            {
                Excel.Worksheet ws = wb.Sheets[name];
                Assert.NotEqual(Excel.XlSheetVisibility.xlSheetHidden, ws.Visible);
            }
            Assert.Equal(2025, (int)host.Sheet(Bien.nameS_thongTin).Range["C5"].Value2);
        }
    }
}
