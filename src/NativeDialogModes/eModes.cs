/*
 * Lists two dialog modes: a web-view dialog and fast app-switch sharing.
 */
using UnityEngine;

namespace NativeDialogModes{
	public enum eModes{
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG,
	}
}
