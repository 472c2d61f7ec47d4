using System;
using System.Windows;
using System.Windows.Threading;

namespace GameCenter
{
    static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate () { };

        /// <summary>
        /// Lets the dispatcher render pending changes before the caller goes on.
        /// </summary>
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
