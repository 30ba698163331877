/*
 * Declares a repeatable attribute carrying a 序号, and a converter that reorders an object's
 * properties by that 序号 for display. The converter reads each descriptor's 扩展Attribute, orders the
 * descriptors with SortSky by that number, then reorders the original collection by the resulting
 * name list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.ComponentModel;
using CoreSYS;

namespace RalvoDor
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class 扩展Attribute : Attribute
    {
        public string 字典; //类别等等
        public int 序号;
        public string 类型;
        public string 字段名;
        public 扩展Attribute()
        {
            字典 = ""; 类型 = ""; 字段名 = "";
        }
    }


    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the value expandable, so GetProperties below supplies its child
            // properties.
            return true;
        }
        private int Get标记(PropertyDescriptor a)
        {
            var m = a.Attributes[typeof(扩展Attribute)] as 扩展Attribute;
            // Properties without the attribute get 0, so they rank alongside any marked with 序号 0.
            return m == null ? 0 : m.序号;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var ds = TypeDescriptor.GetProperties(value, attributes);
            var ls = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor s in ds)
            {
                ls.Add(s);
            }
            ls.SortSky((a, b) => { return Get标记(a) > Get标记(b); });
            List<string > list1 = new List<string>(); 
            foreach (PropertyDescriptor xx in ls)
            {
                list1.Add(xx.Name); 
            }
            // Sort(string[]) returns a new collection with the named properties in this order; ds
            // is not changed.
            return ds.Sort(list1.ToArray ()); 
        }
    }
}
