/*
 * Immutable UI message record holding a level, text, source, dialog flag and event time. The event
 * time is set to local time at construction. The With, RaisedIn, RaisedAt, Raised and
 * ShowInDialogBox methods each return a modified copy through a with expression, leaving the
 * original unchanged, so calls can be chained.
 */
using System;

namespace eController.WebUI.Utility.Messaging;

public enum UiMessageLevel {
    Error,
    Warning,
    Information
}

public record UiMessage {
    public const string Topic = "eController.WebUI.UiMessage";

    public UiMessage(UiMessageLevel level, string message) {
        Level = level;
        Message = message;
        EventTime = DateTime.Now;
    }

    public static UiMessage Error(string message) => new(UiMessageLevel.Error, message);
    public static UiMessage Warning(string message) => new(UiMessageLevel.Warning, message);
    public static UiMessage Info(string message) => new(UiMessageLevel.Information, message);
    public UiMessage WithLevel(UiMessageLevel level) => this with { Level = level };
    public UiMessage WithMessage(string message) => this with { Message = message };
    public UiMessage ShowInDialogBox(bool inDialogBox = true) => this with { InDialogBox = inDialogBox };
    public UiMessage RaisedIn(string source) => this with { Source = source };
    /// <summary>
    /// A null object yields a null Source.
    /// </summary>
    public UiMessage RaisedIn(object obj) => this with { Source = obj?.GetType().Name };
    public UiMessage RaisedAt(DateTime eventTime) => this with { EventTime = eventTime };
    public UiMessage Raised(string source, DateTime eventTime) => this with { Source = source, EventTime = eventTime };

    public UiMessageLevel Level { get; init; }
    public string Message { get; init; }
    public DateTime EventTime { get; init; }
    public string? Source { get; init; }
    public bool InDialogBox { get; init; }

    /// <summary>
    /// Produces a tab-separated line: the time with milliseconds, the level, the source in brackets
    /// (empty brackets when null), then the text.
    /// </summary>
    public override string ToString() => $"{EventTime:yyyy.MM.dd HH:mm:ss.fff}\t --> \t[{Level}]\t[{Source}]\t{Message}";
}
