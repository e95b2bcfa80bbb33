/*
 * Internal delegate taking an id, a progress value and a boolean result callback.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
