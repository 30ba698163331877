namespace SkyNet
{
	/// <summary>
	/// 发给服务器的请求类型。激活（ActivationForm）与 cfcf 以 (RequestType)15 发出，与 选择检查 同一个值。
	/// </summary>
	public enum RequestType
	{
		FileUpload = 14,
		选择检查 = 15,
	}
}
