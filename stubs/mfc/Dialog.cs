// Small working replacement of MFC's CDialog / CPropertyPage (DialogBase, PageBase), CWnd::UpdateData and
// CDataExchange (DataExchange) with the DDX/DDV members the files call, over the Windows stand-in (Win32Host).
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
	// The virtual DoDataExchange of each dialog object (key: its address; the argument: the CDataExchange* as an int).
	internal static readonly Dictionary<int, Action<int>> WindowExchanges = new Dictionary<int, Action<int>>();

	// CUserException, thrown by CDataExchange::Fail.
	internal sealed class DataExchangeFailure : Exception
	{
	}

	// CWnd::UpdateData: runs the window's DoDataExchange; 0 when a DDX/DDV member failed.
	internal static int UpdateData(Window* self, int saveAndValidate)
	{
		DataExchange* exchange = (DataExchange*)OperatorNew(16u);
		*(int*)exchange = saveAndValidate;
		*(int*)((byte*)exchange + 4) = (int)self;
		Action<int> exchangeData;
		lock (WindowExchanges) WindowExchanges.TryGetValue((int)self, out exchangeData);
		try
		{
			exchangeData?.Invoke((int)exchange);
			return 1;
		}
		catch (DataExchangeFailure)
		{
			return 0;
		}
		finally
		{
			OperatorDelete((void*)exchange);
		}
	}

	// CDataExchange::PrepareCtrl / PrepareEditCtrl (edit = 1): the control's window; it becomes the last control.
	internal static int DataExchangePrepare(DataExchange* exchange, int id, int edit)
	{
		HostWindow control = Win32Host.Child(*(int*)(*(int*)((byte*)exchange + 4) + 32), id);
		if (control == null)
		{
			throw new NotSupportedException("the dialog has no control " + id);
		}
		*(int*)((byte*)exchange + 8) = id;
		*(int*)((byte*)exchange + 12) = edit;
		return control.Handle;
	}

	// The DDV message box, then CDataExchange::Fail (which throws only while saving).
	internal static void DataExchangeFail(DataExchange* exchange, string message)
	{
		Win32Host.MessageBox(*(int*)(*(int*)((byte*)exchange + 4) + 32), message);
		// MFC's Fail also puts the focus back on the last prepared control and selects an edit
		// control's text before throwing; this stub does neither.
		if (*(int*)exchange != 0)
		{
			throw new DataExchangeFailure();
		}
	}

	// DDX_Control: the control object takes (subclasses) the dialog's control window.
	internal static void ExchangeControl(DataExchange* exchange, int id, Window* control)
	{
		if (*(int*)((byte*)control + 32) == 0)
		{
			WindowAttach(control, DataExchangePrepare(exchange, id, 0));
		}
	}

	// DDX_Text of a CString
	internal static void ExchangeText(DataExchange* exchange, int id, NativeString* value)
	{
		HostWindow control = Win32Host.Window(DataExchangePrepare(exchange, id, 1));
		if (*(int*)exchange != 0)
		{
			fixed (char* text = control.Text) StringAssign(value, text);
		}
		else
		{
			control.Text = new string(StringText((SimpleString*)value));
		}
	}

	// DDX_Text of an int: the edit control's text parsed on save, written otherwise.
	internal unsafe static void ExchangeText(DataExchange* exchange, int id, int* value)
	{
		HostWindow control = Win32Host.Window(DataExchangePrepare(exchange, id, 1));
		if (*(int*)exchange == 0)
		{
			control.Text = (*value).ToString();
		}
		else if (int.TryParse(control.Text.Trim(), out int parsed))
		{
			*value = parsed;
		}
		else
		{
			DataExchangeFail(exchange, "Please enter an integer.");
		}
	}

	// DDV_MinMaxInt
	internal unsafe static void ValidateMinMaxInt(DataExchange* exchange, int value, int minimum, int maximum)
	{
		if (*(int*)exchange != 0 && (value < minimum || value > maximum))
		{
			DataExchangeFail(exchange, "Please enter an integer between " + minimum + " and " + maximum + ".");
		}
	}

	// DDV_MaxChars: a longer text is refused; on load the edit box is limited (EM_LIMITTEXT).
	internal static void ValidateMaxChars(DataExchange* exchange, NativeString* value, int count)
	{
		if (*(int*)exchange != 0 && StringLength((SimpleString*)value) > count)
		{
			DataExchangeFail(exchange, "Please enter no more than " + count + " characters.");
		}
		else if (*(int*)((byte*)exchange + 8) != 0 && *(int*)((byte*)exchange + 12) != 0)
		{
			SendMessageNative(DataExchangePrepare(exchange, *(int*)((byte*)exchange + 8), 1), 197u, (uint)count, 0);
		}
	}

	// DDX_Radio: the index of the checked radio button of the group that starts at the control (-1: none).
	internal static void ExchangeRadio(DataExchange* exchange, int id, int* value)
	{
		int first = DataExchangePrepare(exchange, id, 0);
		if (*(int*)exchange != 0)
		{
			*value = -1;
		}
		List<int> group = Win32Host.Window(Win32Host.Window(first).Parent).Children;
		int index = 0;
		for (int i = group.IndexOf(first); i < group.Count; i++)
		{
			HostWindow button = Win32Host.Window(group[i]);
			if (button == null) continue;
			if (button.Handle != first && (button.Style & 0x20000u) != 0u) break;
			// This stub finds radio buttons by their BS_RADIOBUTTON (4) or BS_AUTORADIOBUTTON (9)
			// style. MFC asks each control with WM_GETDLGCODE for DLGC_RADIOBUTTON.
			uint kind = button.Style & 15u;
			if (kind == 4u || kind == 9u)
			{
				if (*(int*)exchange != 0)
				{
					if (SendMessageNative(button.Handle, 240u, 0u, 0) != 0) *value = index;
				}
				else
				{
					SendMessageNative(button.Handle, 241u, index == *value ? 1u : 0u, 0);
				}
				index++;
			}
		}
	}

	// CWnd::GetCheckedRadioButton
	internal static int GetCheckedRadioButton(Window* self, int firstId, int lastId)
	{
		for (int id = firstId; id <= lastId; id++)
		{
			HostWindow button = Win32Host.Child(*(int*)((byte*)self + 32), id);
			if (button != null && SendMessageNative(button.Handle, 240u, 0u, 0) != 0) return id;
		}
		return 0;
	}

	// The dialog templates' controls (class, id, style, text) by template id: the resource the start gives its dialogs.
	internal static readonly Dictionary<int, (string ClassName, int Id, uint Style, string Text)[]> DialogTemplates = new Dictionary<int, (string, int, uint, string)[]>();

	// CDialog::Create(template, parent): the dialog (WS_POPUP) with its template's controls (WS_CHILD), then CDialog::OnInitDialog.
	internal static int DialogCreate(DialogBase* self, int templateId, int parent)
	{
		int handle = Win32Host.CreateWindow("#32770", "", 0x80000000u, parent == 0 ? 0 : *(int*)(parent + 32), 0);
		(string ClassName, int Id, uint Style, string Text)[] controls;
		lock (DialogTemplates) DialogTemplates.TryGetValue(templateId, out controls);
		foreach ((string ClassName, int Id, uint Style, string Text) control in controls ?? new (string, int, uint, string)[0])
		{
			Win32Host.CreateWindow(control.ClassName, control.Text, control.Style | 0x40000000u, handle, control.Id);
		}
		WindowAttach((Window*)self, handle);
		// Only the base OnInitDialog's UpdateData(FALSE) runs here. A dialog's own OnInitDialog is
		// not called, and the result is always 1.
		UpdateData((Window*)self, 0);
		return 1;
	}

	// CDialog::OnOK: the data saved, then the dialog ends with IDOK.
	internal unsafe static void DialogOnOK(DialogBase* dialog)
	{
		if (UpdateData((Window*)dialog, 1) != 0)
		{
			DialogEnd(dialog, 1);
		}
	}

	// CDialog::EndDialog
	internal static void DialogEnd(DialogBase* dialog, int result) => Win32Host.EndDialog(*(int*)((byte*)dialog + 32), result);

	// CDialog::~CDialog with CWnd's: a window still there is destroyed and leaves the map.
	internal static void DialogBaseDestruct(DialogBase* dialog)
	{
		WindowDestroy((ccy*)dialog);
		lock (WindowExchanges) WindowExchanges.Remove((int)dialog);
	}

	// The runtime classes of CDialog and CPropertyPage.
	private static RuntimeClass* mfcDialogClass, mfcPageClass;

	internal static RuntimeClass* DialogClass()
	{
		lock (WindowMap) return mfcDialogClass != null ? mfcDialogClass : mfcDialogClass = RuntimeClassMake("CDialog", 116, 0xFFFFu, null, null);
	}

	internal static RuntimeClass* PropertyPageClass()
	{
		lock (WindowMap) return mfcPageClass != null ? mfcPageClass : mfcPageClass = RuntimeClassMake("CPropertyPage", 116, 0xFFFFu, null, &DialogClass);
	}

	// CPropertyPage::OnInitDialog (CDialog's): the controls get the page's data.
	internal static int PageBaseOnInitDialog(PageBase* page) => UpdateData((Window*)page, 0);

	// CPropertyPage::OnSetActive as its sheet runs it: the page is shown with its data.
	internal static int PageBaseActivate(PageBase* page)
	{
		WindowShow((Window*)page, 5);
		// MFC's OnSetActive skips UpdateData on the first activation and always answers TRUE. This
		// stub refreshes every time and answers UpdateData's result.
		return UpdateData((Window*)page, 0);
	}
}
