/*
 * Defines fixed version numbers for older units, second-step units and the project file format.
 */
namespace FlexUnitTool
{

	public enum OlderUnitVersion
	{
		UnitVersion = ((0)),
		FwVersion = (0),
	}

	public enum SecondStepUnitVersion
	{
		UnitVersion = (2),
		FwVersion = 3,
	}

	public enum ProjectFileVersion : short
	{
		UPPER = 1,
		LOWER = 3,
	}


}
