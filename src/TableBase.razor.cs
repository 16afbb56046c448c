using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// Base class for replicable table content.
    /// </summary>
    public abstract class TableBase : MuiComponentsBase
    {
        /// <summary>
        /// Fetches the data of the table.
        /// </summary>
        public abstract Task FetchData();

        /// <summary>
        /// Potential filter to be used for the table.
        /// </summary>
        [Parameter]
        public TableFilerBase? Filter { get; set; }
    }
}
