namespace App.Allocation
{
    class AllocationSettings
    {
        
        public string RawCount = "";
        
        public string RawAmount = "";
        
        public bool IsLoaded = true;
        
        public double TotalAmount = 0;
        
        public CadLayerGrid.LayerGridPanel Record = new CadLayerGrid.LayerGridPanel();
        
        /// <summary>
        /// Unparseable or empty RawCount yields 0, because TryParse sets the out value to 0 on
        /// failure.
        /// </summary>
        public int ParseCount() { int a = 0; int.TryParse(RawCount, out a); return a; }
        
        /// <summary>
        /// Returns a fraction, not scaled by 100: RawAmount "25" with TotalAmount 100 gives 0.25.
        /// </summary>
        public double 分摊百分比 { get { return ParseAmount() / TotalAmount; } }
        
        /// <summary>
        /// Like ParseCount, failed parsing of RawAmount gives 0.
        /// </summary>
        public double ParseAmount() { double a = 0; double.TryParse(RawAmount, out a); return a; }
        /// <summary>
        /// Replaces Record entirely with the deserialized grid; GetRecordValue serializes it back.
        /// </summary>
        public void LoadRecord(string a) { Record = CadLayerGrid.LayerGridPanel.DeserializeEntries(a); }
        public string GetRecordValue() { return Record.Serialize(); }
    }
}
