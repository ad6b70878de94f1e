/*
 * Holds the Version attribute and schema location that
 * ProjectDefinitionWriter.AddProjectDefinition reads. Both start null. SetVersion accepts any
 * value and always returns true, but a null version makes AddProjectDefinition return false.
 */
using System;
using QuareTor.Resource;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker {
public class ProjectDefinition
{
	/// <summary>
	/// 属性 Version
	/// </summary>
	protected string version;

	protected string schemaFilePath;

	public ProjectDefinition() {
		version = null;
		schemaFilePath = null;
	}

	public bool SetVersion(string version) {
		this.version = version;
		return true;
	}

	public string GetVersion() {
		return version;
	}

	public string GetSchemaLocation() {
		return schemaFilePath;
	}

	public void SetSchemaLocation(string schemaFilePath) {
		this.schemaFilePath = schemaFilePath;
	}

}
}
