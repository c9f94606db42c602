using System.Collections.Generic;

namespace BriroTor
{
	/// <summary>
	/// Public fields with no constructor: Name and FoldedName start null and both coordinates start
	/// at 0.0 until assigned.
	/// </summary>
	public class FieldAssistantAsset
	{
		public string Name;
		public string FoldedName;
		public double LongitudeDegrees;
		public double LatitudeDegrees;
	};

	public class FieldAssistantRef
	{
		public int DocIndex;
		public int PageNumber;
	};

	/// <summary>
	/// Both lists start null and nothing here creates them, so code reading a result must check
	/// AssetList and RefList before iterating.
	/// </summary>
	public class FieldAssistantResult
	{
		public string Answer;
		public List<FieldAssistantAsset> AssetList;
		public List<FieldAssistantRef> RefList;
	};
}
