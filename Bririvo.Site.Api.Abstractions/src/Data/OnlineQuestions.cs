/*
 * Holds the requests that change an online question: deleting it, adding or removing its files,
 * and posting a message. None declares a Result, so only the request shapes are defined here.
 */
using System;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;
using Bririvo.Common;
using Newtonsoft.Json;

namespace Bririvo.Site.Api.Abstractions.Data;

public class OnlineQuestions
{
	public class Delete
	{
		public class ClientRequest: ClientRequestBase
		{
			public ClientRequest() : base("/OnlineQuestions/Delete", HttpMethod.Post)
			{
			}

			public Guid QuestionId { get; set; }
			public string UserId { get; set; }
		}
	}

	public class AddFiles
	{
		public class ClientRequest: ClientRequestBase
		{
			public ClientRequest() : base("/OnlineQuestions/AddFiles", HttpMethod.Post)
			{
			}

			public Guid QuestionId { get; set; } = Guid.Empty;
			public string Title { get; set; }
			/// <summary>
			/// Both arrays start empty rather than null, so a request built without them still
			/// holds arrays.
			/// </summary>
			public string[] Names { get; set; } = [];
			public long[] Sizes { get; set; } = [];
		}
	}

	public class RemoveFile
	{
		public class ClientRequest: ClientRequestBase
		{
			public ClientRequest() : base("/OnlineQuestions/RemoveFile", HttpMethod.Post)
			{
			}

			public Guid QuestionId { get; set; }
			public string Title { get; set; }
			/// <summary>
			/// Removes a single file, named by one string, while AddFiles takes arrays of names and
			/// sizes.
			/// </summary>
			public string Name { get; set; }
		}
	}

	public class AddMessage
	{
		public class ClientRequest: ClientRequestBase
		{
			public ClientRequest() : base("/OnlineQuestions/AddMessage", HttpMethod.Post)
			{
			}

			public Guid QuestionId { get; set; }
			public string Text { get; set; }
			/// <summary>
			/// Attachments travel as one string, not as a collection like the names in AddFiles.
			/// </summary>
			public string Attachments { get; set; }
			public string UserId { get; set; }
		}
	}
}
