/*
 * An internal callback type taking an id, a progress value, and an Action<bool> that receives the
 * outcome.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
