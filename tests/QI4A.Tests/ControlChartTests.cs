using System.Collections.Generic;
using CommonQILibrary;
using Xunit;

namespace QI4A.Tests
{
    // The control chart window (006 ControlChartWindow.okButton_Click), when a subgroup's observations stand in
    // several columns, reads the columns one after another and cuts that list back into one group per column.
    public class ControlChartTests
    {
        [Fact]
        public void SetGroupsStringCutsColumnAfterColumnDataIntoOneGroupPerColumn()
        {
            // two columns of three rows: subgroup size 2 (the number of columns)
            var datas = new List<string> { "1", "2", "3", "10", "20", "30" };

            QdaFormulas.setGroupsString(ref datas, 2, out List<string[]> groups);

            Assert.Equal(new[] { new[] { "1", "2", "3" }, new[] { "10", "20", "30" } }, groups);
        }
    }
}
