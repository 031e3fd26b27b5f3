/// <summary>
/// Inspector choices of TsAdsManager; only their names are read.
/// </summary>
public enum AMPosition { Top, Bottom }

public enum AccountName { Default }

public enum GameType { Action, Racing }
