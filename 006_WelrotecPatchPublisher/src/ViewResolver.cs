using System.Windows.Forms;
using Autofac;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher
{
    /// <summary>
    /// Hands out the view registered under a control name (PackageViewModule), filled from the
    /// settings when they are given; a name with no view gives the start page.
    /// </summary>
    public class ViewResolver : IViewResolver
    {
        private const string DefaultView = "StartPageControl";
        private readonly ILifetimeScope scope;

        public ViewResolver(ILifetimeScope scope)
        {
            this.scope = scope;
        }

        public XtraUserControl Resolve(string controlName, IPatchPublisherSettings settings = null)
        {
            if (string.IsNullOrWhiteSpace(controlName) || !scope.TryResolveNamed(controlName, typeof(IView), out var found))
                found = scope.ResolveNamed<IView>(DefaultView);

            var view = (IView)found;
            if (settings != null)
                view.LoadViewData(settings);

            var control = (XtraUserControl)view;
            control.Dock = DockStyle.Fill;
            return control;
        }
    }
}
