using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using SELVILOR.MuiBlazor;
