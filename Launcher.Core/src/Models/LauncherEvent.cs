/*
 * One entry in the launcher's event list. It carries a description plus either plain text
 * properties or a command with its parameter. The second constructor fixes the type to
 * ExecuteCommand, and ToString returns the description for display.
 */
using System.Windows.Input;
using Launcher.Core.Contracts;

namespace Launcher.Core.Models;

public class LauncherEvent : ILauncherEvent
{
	public string Description { get; set; }
	public LauncherEventType Type { get; set; }
    public string StringProperties { get; set; }
    public ICommand? Command { get; set; }
	public object? CommandProperties { get; set; }

	public override string ToString()
	{
		return Description;
	}

	public LauncherEvent(string title, LauncherEventType type, string properties = "")
	{
		this.Description = title;
		this.Type = type;
        this.StringProperties = properties;
        this.Command = null;
    }

	public LauncherEvent(string description, ICommand command,object? commandProperties = null)
	{
		this.Description = description;
		this.Type = LauncherEventType.ExecuteCommand;
		this.Command = command;
		this.CommandProperties = commandProperties;
        this.StringProperties = "";
    }

    public void Invoke()
    {
        // Does nothing for events built with the first constructor, whose Command is null.
        this.Command?.Execute(this.CommandProperties);
    }
}
