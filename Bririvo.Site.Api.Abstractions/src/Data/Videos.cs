/*
 * Contracts for video endpoints. Every list request derives from ClientPageRequestBase, so it
 * carries Skip and Take beside its filter id, and only the details request is unpaged. Videos come
 * back as VideoItem lists. Categories come back as CategoryItemBase entries, which HasChildren can
 * arrange into a tree, and VideoItem.CategoryId points into that set.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    public class Videos
    {
        public class GetVideoDetails
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideoDetails", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Id of the video whose details are requested.
                /// </summary>
                public int VideoId { get; set; }
            }

            /// <summary>
            /// Extends VideoItem with totals of linked departments, diagnostics, diseases,
            /// employees, operations and therapies.
            /// </summary>
            public class Result : VideoItem
            {
                public int DepartmentCount { get; set; }
                public int DiagnosticCount { get; set; }
                public int DiseaseCount { get; set; }
                public int EmployeeCount { get; set; }
                public int OperationCount { get; set; }
                public int TherapyCount { get; set; }
            }
        }

        public class GetVideos
        {
            /// <summary>
            /// Takes no filter, only Skip and Take. For example, Skip 20 with Take 10 asks for
            /// items 21 to 30.
            /// </summary>
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideos", HttpMethod.Post)
                {
                }
            }

            /// <summary>
            /// Empty List subclass, so the response array deserializes into a named type.
            /// </summary>
            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideosByCategory
        {
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideosByCategory", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Filters by a category Id of the kind returned by GetVideoCategories.
                /// </summary>
                public int CategoryId { get; set; }
            }

            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideosByDepartment
        {
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideosByDepartment", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Each sibling request below has the same paged shape with a different filter id.
                /// </summary>
                public int DepartmentId { get; set; }
            }

            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideosByDiagnostic
        {
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideosByDiagnostic", HttpMethod.Post)
                {
                }

                public int DiagnosticId { get; set; }
            }

            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideosByEmployee
        {
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideosByEmployee", HttpMethod.Post)
                {
                }

                public int EmployeeId { get; set; }
            }

            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideosByOperation
        {
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideosByOperation", HttpMethod.Post)
                {
                }

                public int OperationId { get; set; }
            }

            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideosByTherapy
        {
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideosByTherapy", HttpMethod.Post)
                {
                }

                public int TherapyId { get; set; }
            }

            public class Result : List<VideoItem>
            {
            }
        }

        public class GetVideoCategories
        {
            /// <summary>
            /// Categories are paged too. HasChildren sees only the list it is given, so a full tree
            /// needs every page loaded first.
            /// </summary>
            public class ClientRequest : ClientPageRequestBase
            {
                public ClientRequest() : base("/Videos/GetVideoCategories", HttpMethod.Post)
                {
                }
            }

            public class Result : List<VideoCategoryItem>
            {
            }
        }

        /// <summary>
        /// Unlike MethodItemBase, this type stores Title directly and maps it onto the interface,
        /// and it has no Name field.
        /// </summary>
        public class VideoItem : IApiEntityWithImage, IApiEntityWithTitle
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public Uri ImageUrl { get; set; }
            public DateTime Added { get; set; }

            /// <summary>
            /// Matches the Id of a VideoCategoryItem.
            /// </summary>
            public int CategoryId { get; set; }

            string IApiEntityWithTitle.Title => Title;
            string IApiEntityWithTitle.Subtitle => null;
        }

        /// <summary>
        /// Adds nothing; Id, ParentId, Name and HasChildren come from CategoryItemBase.
        /// </summary>
        public class VideoCategoryItem : CategoryItemBase
        {
        }
    }
}
