namespace EvvaZa.Core;

public enum TargetStorageFileProcessState
{
	Todo = 0,
	InProgress = 1,
	Failure = 2,
	Success = 3,
}
