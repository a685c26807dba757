/*
 * Internal delegate that reports progress for an id and answers through a boolean callback.
 */
using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
