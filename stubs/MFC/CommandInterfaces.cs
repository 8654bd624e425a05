// Stands in for the command interfaces of MFC's managed interop assembly (Microsoft.VisualC.MFC,
// mfcmifc80.dll), which ships only with Visual C++ on Windows. Only the members DataLib calls.
namespace Microsoft.VisualC.MFC
{
	/// <summary>Handles the command with the given id.</summary>
	public delegate void CommandHandler(uint cmdID);

	/// <summary>Updates the state (enabled) of the user-interface element of a command.</summary>
	public delegate void CommandUIHandler(uint cmdID, ICommandUI cmdUI);

	/// <summary>The user-interface element (menu item, toolbar button) of a command.</summary>
	public interface ICommandUI
	{
		bool Enabled { get; set; }
	}

	/// <summary>The frame that sends commands and asks for their state.</summary>
	public interface ICommandSource
	{
		void AddCommandHandler(uint cmdID, CommandHandler cmdHandler);
		void AddCommandRangeHandler(uint cmdIDMin, uint cmdIDMax, CommandHandler cmdHandler);
		void AddCommandUIHandler(uint cmdID, CommandUIHandler cmdUIHandler);
		void AddCommandRangeUIHandler(uint cmdIDMin, uint cmdIDMax, CommandUIHandler cmdUIHandler);
	}

	/// <summary>A control that receives commands from an ICommandSource.</summary>
	public interface ICommandTarget
	{
		void Initialize(ICommandSource cmdSource);
	}
}
