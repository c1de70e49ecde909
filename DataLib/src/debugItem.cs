/*
 * debugItem shows one device's fields in a WinForms group box and moves values between its text
 * boxes and a driver. CreateViewer must run first with data set to a Device; it adds one text box
 * per field in field order, so ReadValues and WriteValue can pair box i with field i. Both of
 * those also need driver set.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using DataLib;
using System.Drawing;


namespace DataLib
{
    public class debugItem
    {
        public const int width = 200;
        public object data;
        public spiderprotocol.PLC_SPIDER_API driver;
        private List<TextBox> textBoxes = new List<TextBox>();

        public void CreateViewer(Control parentConteiner, int top, int left)
        {

            // Other data gets no viewer, leaving textBoxes empty, so later reads and writes do
            // nothing.
            if (data is Device)
            {
                // Height allows 20 pixels per field plus 40 more: three fields give 100.
                int height = (data as Device).Type.Fields.Count * 20 + 40;
                GroupBox gb = new GroupBox();
                gb.Parent = parentConteiner;
                gb.Top = top;
                gb.Left = left;
                gb.Size = new System.Drawing.Size(width, height);
                gb.Text = (data as Device).Name;
                for (int i = 0; i < (data as Device).Type.Fields.Count; i++)
                {
                    Label l = new Label();
                    l.AutoSize = true;
                    l.Parent = gb;
                    // Rows start at 20 and step by 20, so field rows sit at 20, 40, 60 and so on;
                    // boxes start at 80 to leave room for the label.
                    l.Top = 20 + 20 * i;
                    l.Left = 5;
                    l.Text = ((data as Device).Type.Fields[i] as DeviceField).Name;
                    TextBox tb = new TextBox();
                    tb.Parent = gb;
                    tb.Top = 20 + 20 * i;
                    tb.Left = 80;
                    textBoxes.Add(tb);
                }
                gb.Show();
            }

        }
        public void ReadValues()
        {
            Device device = data as Device;
            // Each box shows the driver's value for the device's interface, the device address and
            // that field's address.
            for (int i = 0; i < textBoxes.Count; i++)
                textBoxes[i].Text = Convert.ToString(driver.GetNodeVar(device.InterFace, device.Address, (device.Type.Fields[i] as DeviceField).Address));
        }
        public void WriteValue()
        {
            Device device = data as Device;
            int value;
            // Text that does not parse as an int is skipped without a message; only boxes that
            // parse are written.
            for (int i = 0; i < textBoxes.Count; i++)
                if (int.TryParse(textBoxes[i].Text, out value))
                    driver.SetNodeVar(device.InterFace, device.Address, (device.Type.Fields[i] as DeviceField).Address, value);
        }
    }
}
