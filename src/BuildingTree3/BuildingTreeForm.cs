/*
 * Fills a tree with buildings from the two lists returned by AppHost.AppContext.jz建筑. Each node
 * shows its name and code and carries the object in Tag, and the node whose mc名称 equals the given
 * name is preselected. A double-click stores the choice in the public fields and closes the form,
 * so callers read them after it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalvoDor;

namespace BuildingTree3
{
	internal partial class BuildingTreeForm : CoreUI.CenForm
	{
	    /// <summary>
	    /// Stays false unless a double-click ends the dialog, so it separates a choice from a plain
	    /// close.
	    /// </summary>
	    public bool SelectionChanged=false;
	    
	    public jzw建筑物 SelectedBuilding=null;

	    public BuildingTreeForm()
		{
	        //
	        // The InitializeComponent() call is required for Windows Forms designer support.
	        //
	        InitializeComponent();
	        LoadBuildings("");
		}
	    public BuildingTreeForm(string fs名称)
	    {
	        //
	        // The InitializeComponent() call is required for Windows Forms designer support.
	        //
	        InitializeComponent();
	        LoadBuildings(fs名称);
	    }
        #region 总图布置=====================================
        //读入建筑物数据
        private void LoadBuildings(string fs名称="")
        {
            List<jzw建筑物> ls楼栋 = AppHost.AppContext.jz建筑.fw房屋();
            List<jzw建筑物> ls附属 = AppHost.AppContext.jz建筑.fs附属();
            TreeNode n选中 = null;
            foreach (jzw建筑物 vv in ls楼栋)
            {
                TreeNode node = new TreeNode(vv.mc名称 + "【" + vv.dm代码 +"】");
                node.Tag = vv;
                if (vv.mc名称 == fs名称)
                    n选中 = node;
                buildingTree.Nodes.Add(node);
            }
            if (n选中 != null) buildingTree.SelectedNode = n选中;
            foreach (jzw建筑物 vv in ls附属)
            {
                TreeNode node = new TreeNode(vv.mc名称 + "【" + vv.dm代码 +"】");
                node.Tag = vv;
                // Overwrites any match from ls楼栋, so with duplicate names the last matching node
                // is selected.
                if (vv.mc名称 == fs名称)
                    n选中 = node;
                buildingTree.Nodes.Add(node);
            }
            if (n选中 != null) buildingTree.SelectedNode = n选中;
            buildingTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(BuildingTree_NodeMouseDoubleClick); 
        }
        void BuildingTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
	    {
	        TreeNode selectedNode = buildingTree.SelectedNode;
	        // Shows a bubble on the tree and keeps the form open with the fields unchanged.
	        if (selectedNode == null) { UiHelper.qpk气泡框(buildingTree, "请选择节点"); return; }
	        SelectionChanged = true;
	        SelectedBuilding = selectedNode.Tag as jzw建筑物;
	        Close();
	    }
        #endregion

}
}
