/*
 * Delegate for a command's Action; it receives an ICommand.
 */
namespace Ralvelia.AppScan.Binding.Models
{
	public delegate void Action(ICommand command);
}
