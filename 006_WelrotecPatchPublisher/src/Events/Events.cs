namespace Welrotec.PatchPublisher.Events
{
    /// <summary>The main window is closing.</summary>
    public class FormClosingEvent
    {
        public FormClosingEvent(string message) { Message = message; }

        public string Message { get; }
    }

    /// <summary>A view was loaded by name (the left menu selects its entry).</summary>
    public class ViewChangedEvent
    {
        public ViewChangedEvent(string viewName) { ViewName = viewName; }

        public string ViewName { get; }
    }

    /// <summary>The left menu's selection changed; ViewName is the entry's text.</summary>
    public class SelectedViewChangedEvent
    {
        public SelectedViewChangedEvent(string viewName) { ViewName = viewName; }

        public string ViewName { get; }
    }
}
