/*
 * Holds a labelled reading whose raw text parses to a double and whose FloorListPanel value
 * converts to and from text through ConvertToValue and ToSerializedString. Static setup runs once
 * before the first instance, and each constructor reports status before setting its fields.
 */
using System;
using FloorEditing;

namespace Telemetry
{
    internal partial class SensorReading
    {
        public string Label;
        public string RawValue;
        public FloorListPanel Value;

        public double ReadNumber()
        {
            double ff = 0.0;
            // When parsing fails, including on null or empty text, TryParse sets ff to 0, so the
            // reading returns 0.0.
            Double.TryParse(this.RawValue, out ff);
            return ff;
        }

        public void AssignValue(string gg)
        {
            // The cast is needed because ConvertToValue returns object.
            this.Value = (FloorListPanel)ConvertToValue(gg);
        }

        public string GetValueText()
        {
            return this.Value.ToSerializedString();
        }

        public SensorReading()
        {
            ReportStatus();
            this.Label = "";
            this.RawValue = "";
            this.Value = new FloorListPanel();
        }

        static SensorReading()
        {
            InitializeDependencies();
        }

        internal static object ConvertToValue(object text)
        {
            return FloorListPanel.Deserialize((string)text);
        }

        internal static void ReportStatus()
        {
            Bootstrap2.Bootstrapper.Flush();
        }

        internal static void InitializeDependencies()
        {
            Bootstrap3.StaticInitializer.Initialize();
        }
    }
}
