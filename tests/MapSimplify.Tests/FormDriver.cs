using System;
using System.Reflection;
using System.Windows.Forms;
using GeneralMap.Data2;
using GeneralMap2;

/// <summary>
/// Reaches MainForm's private handlers and fields, as its menus and buttons do.
/// </summary>
internal static class FormDriver
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    public static void Handle(this MainForm form, string handler)
    {
        form.Call(handler, form, EventArgs.Empty);
    }

    /// <summary>
    /// Runs a handler and closes any message box it shows.
    /// </summary>
    public static void HandleClosingMessages(this MainForm form, string handler)
    {
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (sender, e) =>
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    if (Application.OpenForms[i] != form) Application.OpenForms[i].Close();
                }
            };
            timer.Start();
            form.Handle(handler);
        }
    }

    public static object Call(this MainForm form, string method, params object[] args)
    {
        try
        {
            return typeof(MainForm).GetMethod(method, Private).Invoke(form, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    public static T Get<T>(this MainForm form, string field)
    {
        return (T)typeof(MainForm).GetField(field, Private).GetValue(form);
    }

    public static void Set(this MainForm form, string field, object value)
    {
        typeof(MainForm).GetField(field, Private).SetValue(form, value);
    }

    /// <summary>
    /// A form with the map read from a shapefile of TestMaps.Records, as File > Open reads it,
    /// and a view that shows all of it.
    /// </summary>
    public static MainForm Opened()
    {
        var form = new MainForm();
        form.Set("_inputMap", form.Call("OpenShapefile", TestMaps.WriteShapefile(TestMaps.Records())));
        form.Set("_fileName", "map.shp");
        var state = form.Get<GraphicsState>("_state");
        state.Scale = 100;
        state.CenterY = 60000;
        return form;
    }

    public static ToolStripItemCollection ViewItems(this MainForm form)
    {
        return form.Get<ToolStripMenuItem>("ViewToolStripMenuItem").DropDownItems;
    }
}
