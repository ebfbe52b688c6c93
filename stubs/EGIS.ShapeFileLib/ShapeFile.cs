// Stand-in for EGIS.ShapeFileLib (Easy GIS .NET's shapefile library, served by no registry here):
// only the members that MainForm.OpenShapefile calls. The reading itself is handed on to the
// NetTopologySuite.IO.Esri.Shapefile package.
using System;
using System.Collections.Generic;
using System.IO;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri.Shp;
using NetTopologySuite.IO.Esri.Shp.Readers;

namespace EGIS.ShapeFileLib
{
    /// <summary>
    /// Shape type codes of the shapefile header; other codes are kept as their number.
    /// </summary>
    public enum ShapeType
    {
        PolyLine = 3
    }

    public class ShapeFile : IDisposable
    {
        private readonly ShpReader _reader;

        /// <summary>
        /// Opens the .shp file; a file that is no shapefile throws.
        /// </summary>
        public ShapeFile(string path)
        {
            _reader = Shp.OpenRead(File.OpenRead(path));
        }

        public ShapeType ShapeType
        {
            get { return (ShapeType)(int)_reader.ShapeType; }
        }

        /// <summary>
        /// Enumerates the records; each one is its parts, an array of points per part.
        /// </summary>
        public IEnumerator<Coordinate[][]> GetShapeFileEnumerator()
        {
            while (_reader.Read())
            {
                var geometry = _reader.Geometry;
                var parts = new Coordinate[geometry.NumGeometries][];
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = geometry.GetGeometryN(i).Coordinates;
                }
                yield return parts;
            }
        }

        public void Close()
        {
            _reader.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
