/*
 * Checks the main window's debug menu. Listing devices puts one group box per device, side by
 * side, into debugPanel. Values typed into their text boxes are written to the controller and read
 * back into newly built viewers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CONFIGURATOR;
using DataLib;
using Xunit;

public class DebugTests
{
    /// <summary>
    /// Builds a device whose type has one field per given address, each named after its address;
    /// the remaining Device arguments are fixed.
    /// </summary>
    private static Device NewDevice(string name, int address, params int[] fieldAddresses)
    {
        DeviceType type = new DeviceType();
        foreach (int fieldAddress in fieldAddresses)
        {
            DeviceField field = new DeviceField();
            field.Name = "Поле" + fieldAddress;
            field.Address = fieldAddress;
            type.Fields.Add(field);
        }
        return new Device(type, name, address, 1, "");
    }

    [Fact]
    public void DebugMenu_WrittenValuesReadBackInNewViewers()
    {
        MainForm form;
        Startup.NewMainForm(out form);
        form.project.Add(NewDevice("Датчик", 21, 1, 2));
        // A variable sits between the two devices to show that the devices menu lists devices
        // only.
        form.project.Add(new Variable("Счётчик", 1000, 0, VariableDataType.Int, ""));
        form.project.Add(NewDevice("Реле", 22, 1));
        Control panel = form.Controls.Find("debugPanel", true)[0];

        Startup.Call(form, "devicesMenuItem_Click", form, EventArgs.Empty);
        GroupBox[] viewers = panel.Controls.OfType<GroupBox>().ToArray();
        Assert.Equal(new[] { "Датчик", "Реле" }, viewers.Select(v => v.Text));
        // Viewers are laid out left to right, debugItem.width apart.
        Assert.Equal(new[] { 0, debugItem.width }, viewers.Select(v => v.Left));
        TextBox[] boxes = viewers[0].Controls.OfType<TextBox>().ToArray();
        boxes[0].Text = "15";
        boxes[1].Text = "-3";
        Startup.Call(form, "writeMenuItem_Click", form, EventArgs.Empty);

        // Listing devices again rebuilds the viewers, so the values checked below must come from
        // the read, not from the typed boxes.
        Startup.Call(form, "devicesMenuItem_Click", form, EventArgs.Empty);
        Startup.Call(form, "readMenuItem_Click", form, EventArgs.Empty);

        viewers = panel.Controls.OfType<GroupBox>().ToArray();
        Assert.Equal(2, viewers.Length);
        Assert.Equal(new[] { "15", "-3" }, viewers[0].Controls.OfType<TextBox>().Select(b => b.Text));
        // The second device's field was never written, so it reads 0.
        Assert.Equal("0", viewers[1].Controls.OfType<TextBox>().Single().Text);
    }
}
