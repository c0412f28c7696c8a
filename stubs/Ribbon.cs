// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Ribbon, Microsoft.Office.Core):
// it runs only inside Office on Windows and no registry serves it. It holds what the add-in's generated code
// calls, plus AddInBase.Start, RibbonBase.PerformLoad and RibbonButton.PerformClick for the host's part.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }
    }

    public abstract class AddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        protected virtual void Initialize()
        {
        }

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            // In this stub the primaryCookie argument is ignored, and the host object is whatever
            // the IServiceProvider given to the constructor returns for the type, cast to T. The
            // VSTO runtime instead uses the cookie to find the host item.
            return (T)serviceProvider.GetService(type);
        }

        protected virtual IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[0];
        }

        /// <summary>Host-facing: what the VSTO runtime does when Excel loads the add-in; gives its ribbons.</summary>
        public IRibbonExtension[] Start()
        {
            Initialize();
            return CreateRibbonObjects();
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory : Factory
    {
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom, Office }

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public interface IRibbonExtension
    {
    }

    public class RibbonFactory
    {
        internal List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }

        public RibbonMenu CreateRibbonMenu()
        {
            return new RibbonMenu();
        }
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>The ribbon of that type made with this collection's factory.</summary>
        protected T GetRibbon<T>() where T : RibbonBase
        {
            return factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>Layout calls of the designer's code: nothing is laid out here, since nothing is shown.</summary>
    public abstract class RibbonComponent : Component
    {
        public string Name { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public abstract class RibbonBase : RibbonComponent, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }

        public string RibbonType { get; set; }

        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public event RibbonUIEventHandler Load;

        /// <summary>Host-facing: raises Load, as Office does when it shows the ribbon.</summary>
        public void PerformLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();

        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();

        public string Label { get; set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public string Label { get; set; }

        public Core.RibbonControlSize ControlSize { get; set; }

        public Image Image { get; set; }

        public bool ShowImage { get; set; }
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        /// <summary>Host-facing: raises Click, as Office does when the button is pressed.</summary>
        public void PerformClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonMenu : RibbonControl
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }
}
